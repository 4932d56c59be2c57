/*
 * Shows one tutorial message and pauses through GameTimer.instance.isPush while it is open.
 * Enabling the alert sets GameData.instance.isTutorialAlert, and disabling it clears that flag.
 * SetTutorial supplies the text, and ClickCheck closes the alert.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialAlertController : MonoBehaviour
{
    public BattleProcess battleProcess;
    public Text cont;
    public Sprite[] btnClick;
    int tutorialIndex;

    private void OnEnable()
    {
        GameData.instance.isTutorialAlert = true;
        transform.GetChild(2).GetComponent<Text>().text = XmlManager.instance.GetLocalizingText(1, 197);        
        transform.GetChild(3).GetComponent<Image>().sprite = btnClick[(int)GlobalData.language];        
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    private void OnDisable()
    {
        GameData.instance.isTutorialAlert = false;
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    public void SetTutorial(int _tutorial)
    {
        tutorialIndex = _tutorial;
        // isPush stays true until ClickCheck clears it.
        GameTimer.instance.isPush = true;
        cont.text = XmlManager.instance.GetLocalizingText(0, _tutorial);
        // The scrollbar is reset to 1 each time, so a new message does not keep the previous
        // scroll position.
        transform.GetChild(4).GetChild(1).GetComponent<Scrollbar>().value = 1f;
    }
    
    public void ClickCheck()
    {
        GameTimer.instance.isPush = false;
        // Disabling the object runs OnDisable right away, so isTutorialAlert is already false when
        // BattleProcess is told about tutorial 11.
        gameObject.SetActive(false);

        if(tutorialIndex == 11)
        {
            battleProcess.CloseTutorialAlert();
        }
    }
}
