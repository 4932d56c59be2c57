/*
 * A row button in the sleep popup that holds its own title and content strings, which
 * BadPopupController fills. Pressing it marks the row as selected in that popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickSleeping : MonoBehaviour
{
    public string[] textSleeping;

    public void SleepingSelect(int num)
    {
        // The button must sit two levels below the BadPopupController object. The marker (child
        // 14) moves to this button, and child 8 replaces child 7.
        transform.parent.parent.GetChild(14).gameObject.SetActive(true);
        transform.parent.parent.GetChild(14).position = transform.position;
        transform.parent.parent.GetChild(9).GetComponent<SetTextBox>().SetText(textSleeping);
        transform.parent.parent.GetChild(7).gameObject.SetActive(false);
        transform.parent.parent.GetChild(8).gameObject.SetActive(true);
        transform.parent.parent.GetComponent<BadPopupController>().selectNum = num;
        GlobalData.effectSound = EFFECTSOUND.OK;
    }
}
