/*
 * Shows one of two message variants in this popup. SetNomalAlert switches the popup on itself,
 * then shows child 0 for alert 1 or child 1 for alert 2; any other number leaves both children as
 * they were.
 */
using UnityEngine;

public class NomalAlertController : MonoBehaviour
{
    public void SetNomalAlert(int _alertNum)
    {
        gameObject.SetActive(true);
        switch (_alertNum)
        {
            case 1:
                transform.GetChild(0).gameObject.SetActive(true);
                transform.GetChild(1).gameObject.SetActive(false);
                break;
            case 2:
                transform.GetChild(0).gameObject.SetActive(false);
                transform.GetChild(1).gameObject.SetActive(true);
                break;
        }

        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    /// <summary>
    /// Closing only hides the popup; which child is shown is kept until the next SetNomalAlert
    /// call.
    /// </summary>
    public void CloseNomalAlert()
    {
        gameObject.SetActive(false);
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }
}
