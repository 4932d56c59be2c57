/*
 * Runs a shop page that lists four entries and shows the player's gold. While enabled it marks the
 * shop popup as open and loads the tab sprites for the current language; disabling it clears the
 * popup mark.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldShopController : MonoBehaviour 
{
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

        // Names use texts 171 to 174. Entries 1 to 3 also get a description built from a fixed
        // amount and text 175, written to textItemDec at i - 1, so entry 0 gets none.
        for (int i=0; i<4; i++)
        {
            textItemName[i].text = XmlManager.instance.GetLocalizingText(1, 171+i);
            switch(i)
            {
                case 1: textItemDec[0].text = "(1,000"+XmlManager.instance.GetLocalizingText(1, 175)+")";
                    break;
                case 2: textItemDec[1].text = "(4,000"+XmlManager.instance.GetLocalizingText(1, 175)+")";
                    break;
                case 3: textItemDec[2].text = "(15,000"+XmlManager.instance.GetLocalizingText(1, 175)+")";
                    break;
            }
        }
        SetGold();

        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    void OnDisable()
    {
        GameData.instance.stateData.gamePopup = POPUP.NONE;
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    public void SetGold()
    {
        // Gold of 0 or below shows as 0 because #,### prints nothing for zero; for 4000 it gives
        // 4,000.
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
