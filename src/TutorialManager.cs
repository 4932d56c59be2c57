/*
 * Shows each tutorial only once: CheckTutorial sets the GameData flag before activating the alert
 * and passing it the tutorial number. The static instance is assigned in Awake.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {

    public static TutorialManager instance;
    public GameObject tutorialAlert;
    public MoveProcess moveProcess;

	void Awake () {
        instance = this;
    }
	
    public void CheckTutorial(int _tutorial)
    {
        if (!GameData.instance.tutorial[_tutorial])
        {
            //튜토리얼 체크 ON
            GameData.instance.tutorial[_tutorial] = true;
            //튜토리얼 보여주고
            tutorialAlert.SetActive(true);
            tutorialAlert.GetComponent<TutorialAlertController>().SetTutorial(_tutorial);
        }
    }

}
