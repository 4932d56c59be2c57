/*
 * Asks whether to leave the current map and changes its text depending on location and the
 * lost-direction debuff. Confirming closes the map through DetailPopupController, and ends a
 * battle first when one is running. Cancelling, or confirming while the debuff is active, closes
 * the alert and notifies BattleProcess if the state is BATTLE.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldMapAlertController : MonoBehaviour
{
    public DetailPopupController dpCtr;
    public BattleProcess battleProc;
    public Text cont;
    public Sprite[] btnCancle;
    public Sprite[] btnClick;

    void OnEnable()
    {
        // At the base camp the plain text is shown whatever debuffs are active. Elsewhere the
        // lost-direction debuff takes priority over the red warning text.
        if(GameData.instance.stateData.playerLocal == DETAILMAP.BASECAMP)
        {
            cont.text = XmlManager.instance.GetLocalizingText(1,122);
        }
            
        else if(GameData.instance.CheckBuff(ABILITY.DEBUFFLOSTDIRECTION) == true)
        {
            cont.text = XmlManager.instance.GetLocalizingText(1,123);
        }
        else
        {
            cont.text = XmlManager.instance.GetLocalizingText(1,122) + "\n<color=#ff0000>( " + XmlManager.instance.GetLocalizingText(1,124) + ")</color>";
        }

        transform.GetChild(4).GetComponent<Image>().sprite = btnCancle[(int)GlobalData.language];
        transform.GetChild(5).GetComponent<Image>().sprite = btnClick[(int)GlobalData.language];
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    private void OnDisable()
    {
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

	public void ClickCheck()
	{        
        // The debuff is checked wherever the player is, so with DEBUFFLOSTDIRECTION active even a
        // confirm at the base camp acts as cancel.
        if(GameData.instance.CheckBuff(ABILITY.DEBUFFLOSTDIRECTION) == true)
        {
            ClickCancle();
            return;
        }
        
        gameObject.SetActive(false);

        // The alert is disabled before EndBattle and CloseMap, and EndBattle runs only in the
        // BATTLE state, before the map closes.
        if(GameData.instance.stateData.gameState == GAMESTATE.BATTLE)
        {
            battleProc.EndBattle();
        }

        dpCtr.CloseMap();        
	}    

    public void ClickCancle()
    {
        if(GameData.instance.stateData.gameState == GAMESTATE.BATTLE)
        {
            battleProc.CancleAlert();
        }
            
        gameObject.SetActive(false);        
    }
}
