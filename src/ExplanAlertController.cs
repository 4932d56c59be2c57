/*
 * On each opening, sets the check button sprite for the current language; the shared effect sound
 * is set to POPUP on opening and on closing.
 */
using UnityEngine;

public class ExplanAlertController : MonoBehaviour
{
    public Sprite[] btnCheck;

    private void OnEnable()
    {
        transform.GetChild(4).GetComponent<UnityEngine.UI.Image>().sprite = btnCheck[(int)GlobalData.language];

        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    private void OnDisable()
    {
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }
}
