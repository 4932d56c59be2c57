/*
 * Runs a shop page of three items. While enabled it marks the shop popup as open, sets the tab
 * sprites for the current language, loads names from texts 176 to 178 and descriptions from texts
 * 199 to 201, and shows the gold. ClickBuy checks the price of the chosen item and opens either
 * the not-enough-gold alert or the buy alert.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemShopController : MonoBehaviour 
{
    public AlertManager alertManager;
    public Sprite[] btnGold;
    public Sprite[] btnItem;
    public Sprite[] btnEtc;

    public Text[] textItemName;
    public Text[] textItemDec;

    void OnEnable()
    {
        GameData.instance.stateData.gamePopup = POPUP.SHOP;

        transform.GetChild(3).GetComponent<Image>().sprite = btnGold[(int)GlobalData.language];
        transform.GetChild(4).GetComponent<Image>().sprite = btnItem[(int)GlobalData.language];
        transform.GetChild(5).GetComponent<Image>().sprite = btnEtc[(int)GlobalData.language];

        for (int i=0; i<3; i++)
        {
            textItemName[i].text = XmlManager.instance.GetLocalizingText(1, 176+i);
            textItemDec[i].text = XmlManager.instance.GetLocalizingText(1, 199+i);
        }
        SetGold();

        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }


    void OnDisable()
    {
        GameData.instance.stateData.gamePopup = POPUP.NONE;
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    public void ClickBuy(int _num)
    {
        int _gold = 0;
        // Items 4, 5 and 6 cost 3000, 5000 and 10000 gold; any other number keeps a price of 0 and
        // passes the check.
        switch(_num)
        {
            case 4: _gold = 3000;
                break;
            case 5: _gold = 5000;
                break;
            case 6: _gold = 10000;
                break;
        }
        if(GlobalData.gold < _gold)
        {
            alertManager.ShowNotGoldAlert();
        }
        else
        {
            alertManager.ShowBuyItem(_num);
        }
    }

    public void SetGold()
    {
        // Gold of 0 or below shows as 0 because #,### prints an empty string for zero; 10000 shows
        // as 10,000.
        if(GlobalData.gold <= 0)
        {
            transform.GetChild(7).GetChild(0).GetComponent<Text>().text = "0";
        }
        else
        {
            transform.GetChild(7).GetChild(0).GetComponent<Text>().text = string.Format("{0:#,###}",GlobalData.gold);
        }
    }

}
