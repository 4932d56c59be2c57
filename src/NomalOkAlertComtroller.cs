/*
 * A one-button message popup whose text is chosen by popup number in SetPopup.
 * AlertManager.ShowNomalOkAlert calls SetPopup right after activating the popup, so by then
 * OnEnable has already set the button sprite. Numbers 1 to 18 map to localized text, and any other
 * number leaves the message empty.
 */
using UnityEngine;

public class NomalOkAlertComtroller : MonoBehaviour
{
    public Sprite[] btnCheck;

    private void OnEnable()
    {
        // The check button sprite is indexed by the numeric value of the current language.
        transform.GetChild(4).GetComponent<UnityEngine.UI.Image>().sprite = btnCheck[(int)GlobalData.language];

        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    private void OnDisable()
    {
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    public void SetPopup(int _popupNum)
    {
        string setMessage = string.Empty;
        // Popups 4 and 6 to 9 put a fixed gold amount before key 170. The amounts for 6 to 9 match
        // the four cash packs listed in BuyItemAlert.
        switch (_popupNum)
        {
            case 1:
            setMessage = XmlManager.instance.GetLocalizingText(1, 130);
            break;
            case 2:
            setMessage = XmlManager.instance.GetLocalizingText(1, 131);
            break;
            case 3:
            setMessage = XmlManager.instance.GetLocalizingText(1, 167);
            break;
            case 4:
            setMessage  = "100 Gold " + XmlManager.instance.GetLocalizingText(1, 170);
            break;
            case 5:
            // Popup 5 places " 100" between keys 168 and 169.
            setMessage = XmlManager.instance.GetLocalizingText(1, 168) +  " 100" + XmlManager.instance.GetLocalizingText(1, 169);
            break;
            case 6:
            setMessage = "5000 Gold " + XmlManager.instance.GetLocalizingText(1, 170);
            break;
            case 7:
            setMessage = "11000 Gold " + XmlManager.instance.GetLocalizingText(1, 170);
            break;
            case 8:
            setMessage = "24000 Gold " + XmlManager.instance.GetLocalizingText(1, 170);
            break;
            case 9:
            setMessage = "65000 Gold " + XmlManager.instance.GetLocalizingText(1, 170);
            break;
            case 10:
            setMessage = XmlManager.instance.GetLocalizingText(1, 195);
            break;
            case 11:
            setMessage = XmlManager.instance.GetLocalizingText(1, 196);
            break;
            // Popups 12 to 17 reuse the offer titles of BuyItemAlert's offers 4 to 9, followed by
            // key 170. They are reached through 12 + buyState - 4.
            case 12:
            setMessage = XmlManager.instance.GetLocalizingText(1, 176) + XmlManager.instance.GetLocalizingText(1, 170);
            break;
            case 13:
            setMessage = XmlManager.instance.GetLocalizingText(1, 177) + XmlManager.instance.GetLocalizingText(1, 170);
            break;
            case 14:
            setMessage = XmlManager.instance.GetLocalizingText(1, 178) + XmlManager.instance.GetLocalizingText(1, 170);
            break;
            case 15:
            setMessage = XmlManager.instance.GetLocalizingText(1, 182) + XmlManager.instance.GetLocalizingText(1, 170);
            break;
            case 16:
            setMessage = XmlManager.instance.GetLocalizingText(1, 186) + XmlManager.instance.GetLocalizingText(1, 170);
            break;
            case 17:
            setMessage = XmlManager.instance.GetLocalizingText(1, 188) + XmlManager.instance.GetLocalizingText(1, 170);
            break;
            case 18:
            setMessage = XmlManager.instance.GetLocalizingText(1, 205);
            break;
        }

        // The text is always written, so an unmatched number clears any earlier message.
        transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = setMessage;
    }
}
