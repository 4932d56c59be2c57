/*
 * A timed message popup. SetMessageAlert picks the text by state and resets the timer, and Update
 * closes the popup once more than three seconds have passed. On close, state 1 ends the battle and
 * state 2 starts it through BattleProcess. State 3 never closes on its own.
 */
using UnityEngine;

public class MessageAlertController : MonoBehaviour
{
    public BattleProcess battleProcess;
    private float time;
    private int stateNum;
    public void SetMessageAlert(int state)
    {
        // Resetting the timer lets a reused popup count its full three seconds again.
        time = 0f;
        stateNum = state;
        switch (state)
        {
            case 1:
                transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "<color=#ff0000>" + XmlManager.instance.GetLocalizingText(1, 132) + "</color>\n" 
                    + XmlManager.instance.GetLocalizingText(1, 133);
                break;
            case 2:
                transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "<color=#ff0000>" + XmlManager.instance.GetLocalizingText(1, 134)  + "</color>\n"  
                    + XmlManager.instance.GetLocalizingText(1, 135);
            break;
            case 3:
            transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "Saving Game...";
            break;
        }
    }

    private void Update()
    {
        // State 3 skips the timer, so it stays open until something else hides it.
        if (stateNum == 3) 
        {
            return;
        }
        time += Time.deltaTime;
        if (time > 3f)
        {
            // EndEvent runs before the popup is deactivated. A state other than 1 or 2 closes
            // after three seconds without starting or ending a battle.
            EndEvent();
            gameObject.SetActive(false);
        }
    }

    private void EndEvent()
    {
        if(stateNum == 1)
        {
            battleProcess.EndBattle();
        }
        else if(stateNum == 2)
        {
            battleProcess.StartBattle();
        }
    }

}
