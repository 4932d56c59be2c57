/*
 * Shows a purchase confirmation for one of ten shop offers, numbered 0 to 9, and carries out the
 * purchase when the buy button is clicked. Offers 0 to 3 are gold packs bought for real money
 * through IAPManager. Offers 4 to 9 are paid from GlobalData.gold and grant bag items or extra
 * ufoTime. SetBuyItemAlert has to run before ClickBuy, because it stores the offer number that
 * ClickBuy acts on. After a gold purchase succeeds, the code opens an OK alert on the parent
 * AlertManager, refreshes the gold shown by the selling shop and saves the game; the popup closes
 * in every case.
 */
using UnityEngine;

public class BuyItemAlert : MonoBehaviour
{
    public ItemShopController itemShop;
    public EtcShopController etcShop;
    public IAPManager iapManager;
    public Inventory bagInventory;
    public FileManager fileManager;

    /// <summary>
    /// imgIcon is indexed directly by offer number, so it needs an entry for each of the ten
    /// offers.
    /// </summary>
    public Sprite[] imgIcon;
    /// <summary>
    /// Entry 0 is the price background for the cash packs and entry 1 the one for the gold-priced
    /// offers.
    /// </summary>
    public Sprite[] imgPrice;
    public Sprite[] btnBuy;

    /// <summary>
    /// Holds the offer between SetBuyItemAlert and ClickBuy. A click with no prior setup acts as
    /// offer 0.
    /// </summary>
    private int buyState;

    public void SetBuyItemAlert(int _state)
    {
        buyState = _state;
        transform.GetChild(4).GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = imgIcon[_state];
        if (_state < 4)
        {
            // The cash pack titles use consecutive keys, so offer 2 reads key 173.
            transform.GetChild(4).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 171+_state);
            switch (_state)
            {
                case 0:
                    // These amounts, bonus labels and prices are display strings only. ClickBuy
                    // passes just the offer number to BuyIapGold, so the strings must be edited by
                    // hand to match the packs.
                    transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "5,000 " + XmlManager.instance.GetLocalizingText(1, 190);
                    // The smallest pack has no bonus, so its bonus line is cleared; otherwise text
                    // from a larger pack shown earlier would remain.
                    transform.GetChild(4).GetChild(2).GetComponent<UnityEngine.UI.Text>().text = string.Empty;
                    transform.GetChild(5).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "4.99";
                    break;
                case 1:
                    transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "11,000 " + XmlManager.instance.GetLocalizingText(1, 190);
                    transform.GetChild(4).GetChild(2).GetComponent<UnityEngine.UI.Text>().text = "(1,000" + XmlManager.instance.GetLocalizingText(1, 175) + ")";
                    transform.GetChild(5).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "9.99";
                    break;
                case 2:
                    transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "24,000 " + XmlManager.instance.GetLocalizingText(1, 190);
                    transform.GetChild(4).GetChild(2).GetComponent<UnityEngine.UI.Text>().text = "(4,000" + XmlManager.instance.GetLocalizingText(1, 175) + ")";
                    transform.GetChild(5).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "19.99";
                    break;
                case 3:
                    transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "65,000 " + XmlManager.instance.GetLocalizingText(1, 190);
                    transform.GetChild(4).GetChild(2).GetComponent<UnityEngine.UI.Text>().text = "(15,000" + XmlManager.instance.GetLocalizingText(1, 175) + ")";
                    transform.GetChild(5).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "49.99";
                    break;
            }
            transform.GetChild(5).GetComponent<UnityEngine.UI.Image>().sprite = imgPrice[0];
        }
        else
        {
            switch (_state)
            {
                case 4:
                    // Each title key here matches the key that NomalOkAlertComtroller shows on
                    // success for the same offer. Each price string matches the gold deducted in
                    // ClickBuy: 3000, 5000, 10000, 1500, 2000 and 1000 for offers 4 to 9.
                    transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 176) + XmlManager.instance.GetLocalizingText(1, 190);
                    transform.GetChild(4).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 199);
                    transform.GetChild(4).GetChild(2).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 179);
                    transform.GetChild(5).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "3,000";
                    break;
                case 5:
                    transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 177) + XmlManager.instance.GetLocalizingText(1, 190);
                    transform.GetChild(4).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 200);
                    transform.GetChild(4).GetChild(2).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 180);
                    transform.GetChild(5).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "5,000";
                    break;
                case 6:
                   transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 178) + XmlManager.instance.GetLocalizingText(1, 190);
                    transform.GetChild(4).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 201);
                    transform.GetChild(4).GetChild(2).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 181);
                    transform.GetChild(5).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "10,000";
                    break;
                case 7:
                    transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 182) + XmlManager.instance.GetLocalizingText(1, 190);
                    transform.GetChild(4).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 202);
                    transform.GetChild(4).GetChild(2).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 183);
                    transform.GetChild(5).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "1,500";
                    break;
                case 8:
                    transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 186) + XmlManager.instance.GetLocalizingText(1, 190);
                    transform.GetChild(4).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 203);
                    transform.GetChild(4).GetChild(2).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 187);
                    transform.GetChild(5).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "2,000";
                    break;
                case 9:
                    transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 188) + XmlManager.instance.GetLocalizingText(1, 190);
                    transform.GetChild(4).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 204);
                    transform.GetChild(4).GetChild(2).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 189);
                    transform.GetChild(5).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "1,000";
                    break;
            }
            transform.GetChild(5).GetComponent<UnityEngine.UI.Image>().sprite = imgPrice[1];
        }
        // The buy button sprite is indexed by the numeric value of the current language.
        transform.GetChild(6).GetComponent<UnityEngine.UI.Image>().sprite = btnBuy[(int)GlobalData.language];
        GlobalData.effectSound = EFFECTSOUND.POPUP;
      }

    public void ClickBuy()
    {
        // Stays true unless a bag-space check below fails.
        bool isCanBuy = true;
        if (buyState < 4)
        {
            // Cash packs return here without saving, refreshing gold or opening an OK alert; only
            // the popup close at the end applies to them.
            iapManager.BuyIapGold(buyState);
        }
        else
        {
            switch (buyState)
            {
                case 4:
                    // Each bundle adds six different items, one AddItem call each. More than five
                    // free slots means at least six, which leaves room for every item.
                    if(bagInventory.GetFreeSlotCount() > 5)
                    {
                        // Gold is deducted before the items are added.
                        GlobalData.gold -= 3000;
                        bagInventory.AddItem(206, 1);
                        bagInventory.AddItem(207, 1);
                        bagInventory.AddItem(208, 1);
                        bagInventory.AddItem(209, 1);
                        bagInventory.AddItem(210, 1);
                        bagInventory.AddItem(211, 1);
                    }
                    else
                    {
                        isCanBuy = false;
                    }
                    break;
                case 5:
                    if(bagInventory.GetFreeSlotCount() > 5)
                    {
                        GlobalData.gold -= 5000;
                        bagInventory.AddItem(189, 1);
                        bagInventory.AddItem(192, 1);
                        bagInventory.AddItem(193, 1);
                        bagInventory.AddItem(203, 1);
                        bagInventory.AddItem(204, 1);
                        bagInventory.AddItem(205, 1);
                    }
                    else
                    {
                        isCanBuy = false;
                    }
                    break;
                case 6:
                    if(bagInventory.GetFreeSlotCount() > 5)
                    {
                        GlobalData.gold -= 10000;
                        bagInventory.AddItem(186, 1);
                        bagInventory.AddItem(187, 1);
                        bagInventory.AddItem(188, 1);
                        bagInventory.AddItem(190, 1);
                        bagInventory.AddItem(191, 1);
                        bagInventory.AddItem(202, 1);
                    }
                    else
                    {
                         isCanBuy = false;
                    }
                    break;
                case 7:
                    GlobalData.gold -= 1500;
                    // This offer needs no bag space. It adds a fixed 10080 to ufoTime, so repeated
                    // purchases stack.
                    GameData.instance.stateData.ufoTime += 10080;
                    break;
                case 8:
                    // This offer adds 30 of one item in a single call, so one free slot is enough.
                    if(bagInventory.GetFreeSlotCount() > 0)
                    {
                    GlobalData.gold -= 2000;
                    bagInventory.AddItem(47, 30);
                    }
                    else
                    {
                        isCanBuy = false;
                    }
               
                    break;
                case 9:
                    if(bagInventory.GetFreeSlotCount() > 0)
                    {
                        GlobalData.gold -= 1000;
                        bagInventory.AddItem(46, 1);
                    }
                    else
                    {
                        isCanBuy = false;
                    }
                    break;
            }
            if(isCanBuy)
            {
                // Offers 4 to 9 map to OK popups 12 to 17. For example, offer 7 gives 12 + 7 - 4 =
                // 15, which shows key 182, the same title set above.
                transform.parent.GetComponent<AlertManager>().ShowNomalOkAlert(12 + buyState -4);
                // Offers 4 to 6 belong to the item shop and 7 to 9 to the etc shop; only the
                // selling shop's gold display is refreshed.
                if (buyState < 7)
                {
                    itemShop.SetGold();
                }
                else
                {
                    etcShop.SetGold();
                }

                // The game is saved only after a successful gold purchase.
                fileManager.SaveNewFile();
            }
            else
            {
                // OK popup 1 shows localized key 130.
                transform.parent.GetComponent<AlertManager>().ShowNomalOkAlert(1);
            }

        }
        // The popup closes whether the purchase worked, failed for lack of space or went to the
        // in-app store.
        transform.gameObject.SetActive(false);
        GlobalData.effectSound = EFFECTSOUND.OK;
    }

}
