/*
 * Runs a shop page of three items. While enabled it marks the shop popup as open, swaps the three
 * tab button sprites to the current language, loads the item names and descriptions and shows the
 * player's gold. A purchase button calls ClickBuy with its item number, which checks the price and
 * opens either the not-enough-gold alert or the buy alert through alertManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class EtcShopController : MonoBehaviour 
{
    public AlertManager alertManager;

    public Sprite[] btnGold;
    public Sprite[] btnItem;
    public Sprite[] btnEtc;

    public Text[] textItemName;
    public Text[] textItemDec;
    public Text[] textItemDec1;

    void OnEnable()
    {
        GameData.instance.stateData.gamePopup = POPUP.SHOP;

        // The language enum value is used as the index, so each sprite array needs one entry per
        // language in enum order.
        transform.GetChild(3).GetComponent<Image>().sprite = btnGold[(int)GlobalData.language];
        transform.GetChild(4).GetComponent<Image>().sprite = btnItem[(int)GlobalData.language];
        transform.GetChild(5).GetComponent<Image>().sprite = btnEtc[(int)GlobalData.language];

        textItemName[0].text = XmlManager.instance.GetLocalizingText(1, 182);
        textItemName[1].text = XmlManager.instance.GetLocalizingText(1, 186);
        textItemName[2].text = XmlManager.instance.GetLocalizingText(1, 188);

        textItemDec1[0].text = XmlManager.instance.GetLocalizingText(1, 183);
        textItemDec1[1].text = XmlManager.instance.GetLocalizingText(1, 187);
        textItemDec1[2].text = XmlManager.instance.GetLocalizingText(1, 189);

        for(int i=0; i<3; i++)
        {
            textItemDec[i].text = XmlManager.instance.GetLocalizingText(1, 202+i);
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
        // Item numbers 7, 8 and 9 cost 1500, 2000 and 1000 gold; any other number keeps a price of
        // 0 and always passes the check.
        switch(_num)
        {
            case 7: _gold = 1500;
                break;
            case 8: _gold = 2000;
                break;
            case 9: _gold = 1000;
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
        // Zero and negative gold are written as 0 because the #,### format prints nothing for 0;
        // for 12500 it gives 12,500.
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
