/*
 * While enabled, marks a popup as open and shows one of two texts chosen by the in-game hour;
 * disabling it resets the popup mark. Both transitions set the popup sound effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class Data4PopupController : MonoBehaviour 
{
    void OnEnable()
    {
        GameData.instance.stateData.gamePopup = POPUP.DATA1;
        transform.GetChild(2).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, 160);

        // Hours 6 through 19 pick text 82; hours 20 through 5 pick text 83.
        if(GameTimer.instance.playHour >= 6 && GameTimer.instance.playHour < 20)
        {
            transform.GetChild(3).GetComponent<Text>().text = ""+XmlManager.instance.GetLocalizingText(1, 82);
        }
        else
        {
            transform.GetChild(3).GetComponent<Text>().text = ""+XmlManager.instance.GetLocalizingText(1, 83);
        }


        GlobalData.effectSound = EFFECTSOUND.POPUP;

    }

    void OnDisable()
    {
        GameData.instance.stateData.gamePopup = POPUP.NONE;
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }
}
