/*
 * Fills this popup's text children with localized game text each time it is shown, marks it as the
 * open popup and requests the popup sound; hiding it clears that mark.
 */
using UnityEngine;
using UnityEngine.UI;

public class Data1PopupController : MonoBehaviour
{
    void OnEnable()
    {
        GameData.instance.stateData.gamePopup = POPUP.DATA1;
        transform.GetChild(2).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, 157);
        // Unity's integer Random.Range excludes its maximum, so the random GameText index runs
        // from 88 to 111.
        int temp = Random.Range(88, 112);
        transform.GetChild(3).GetComponent<Text>().text = "<size=36><color='#FF0000'> " + XmlManager.instance.GetLocalizingText(1, 161) + " " + GameTimer.instance.playDay + XmlManager.instance.GetLocalizingText(1, 147) + "</color></size>\n" + XmlManager.instance.GetLocalizingText(1, temp);
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    void OnDisable()
    {
        GameData.instance.stateData.gamePopup = POPUP.NONE;
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }
}
