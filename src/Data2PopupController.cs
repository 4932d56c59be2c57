/*
 * When shown, records this as the open popup, writes a heading into child 2 and a localized
 * description of the current weather into child 3, and requests the popup sound. When hidden, it
 * resets the open popup to NONE and requests the sound again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Data2PopupController : MonoBehaviour
{
    void OnEnable()
	{
        GameData.instance.stateData.gamePopup = POPUP.DATA2;
        transform.GetChild(2).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, 158);
        // Each weather value reads its own GameText entry, and the index order does not follow the
        // case order (STORM reads 79, WINDY 78). A weather value with no case here leaves child 3
        // showing its previous text.
        switch (GameData.instance.stateData.weather)
        {
            case WEATHER.SUNNY:
                transform.GetChild(3).GetComponent<Text>().text = "" + XmlManager.instance.GetLocalizingText(1, 74);
                break;
            case WEATHER.PARTLYCLOUDY:
                transform.GetChild(3).GetComponent<Text>().text = "" + XmlManager.instance.GetLocalizingText(1, 75);
                break;
            case WEATHER.CLOUDY:
                transform.GetChild(3).GetComponent<Text>().text = "" + XmlManager.instance.GetLocalizingText(1, 76);
                break;
            case WEATHER.RAIN:
                transform.GetChild(3).GetComponent<Text>().text = "" + XmlManager.instance.GetLocalizingText(1, 77);
                break;
            case WEATHER.SNOW:
                transform.GetChild(3).GetComponent<Text>().text = "" + XmlManager.instance.GetLocalizingText(1, 80);
                break;
            case WEATHER.STORM:
                transform.GetChild(3).GetComponent<Text>().text = "" + XmlManager.instance.GetLocalizingText(1, 79);
                break;
            case WEATHER.WINDY:
                transform.GetChild(3).GetComponent<Text>().text = "" + XmlManager.instance.GetLocalizingText(1, 78);
                break;
            case WEATHER.FOG:
                transform.GetChild(3).GetComponent<Text>().text = "" + XmlManager.instance.GetLocalizingText(1, 81);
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
