/*
 * Fills a popup with a text chosen from the in-game day and marks it as the open popup in GameData
 * while it is enabled; disabling it clears that mark. Both enabling and disabling set the popup
 * sound effect in GlobalData.
 */
using UnityEngine;
using UnityEngine.UI;

public class Data3PopupController : MonoBehaviour 
{
    void OnEnable()
    {
        GameData.instance.stateData.gamePopup = POPUP.DATA3;
        transform.GetChild(2).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, 159);

        // Each 15 days is one step in a 12-step cycle, shifted by 45 days (three steps). For
        // example, playDay 0 gives 45/15 = 3, so text 84, and playDay 30 gives 75/15 = 5, so text
        // 85.
        int _month = (GameTimer.instance.playDay + 45)/15%12;

        switch(_month)
        {
            case 2:
            case 3:
            case 4:
                transform.GetChild(3).GetComponent<Text>().text = ""+XmlManager.instance.GetLocalizingText(1, 84);
                break;
            case 5:
            case 6:
            case 7:
                transform.GetChild(3).GetComponent<Text>().text = ""+XmlManager.instance.GetLocalizingText(1, 85);
                break;
            case 8:
            case 9:
            case 10:
                transform.GetChild(3).GetComponent<Text>().text = ""+XmlManager.instance.GetLocalizingText(1, 86);
                break;
            case 0:
            case 1:
            case 11:
                transform.GetChild(3).GetComponent<Text>().text = ""+XmlManager.instance.GetLocalizingText(1, 87);
                break;
        }

        GlobalData.effectSound = EFFECTSOUND.POPUP;

    }

    void OnDisable()
    {
        GameData.instance.stateData.gamePopup = POPUP.NONE;
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }
}
