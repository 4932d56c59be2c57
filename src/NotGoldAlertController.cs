/*
 * On each opening, fills the not-enough-gold popup. Child 2 gets key 192, child 3 gets keys 192
 * and 193 on separate lines, and child 4 gets the check button sprite for the current language.
 */
using UnityEngine;

public class NotGoldAlertController : MonoBehaviour
{
    public Sprite[] btnCheck;

    private void OnEnable()
    {
       
        transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 192);
        transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 192) + "\n" + XmlManager.instance.GetLocalizingText(1, 193);
        transform.GetChild(4).GetComponent<UnityEngine.UI.Image>().sprite = btnCheck[(int)GlobalData.language];

        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }
    private void OnDisable()
    {
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }
}
