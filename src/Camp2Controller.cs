/*
 * Shows a smaller camp screen with only two facilities, badLevel and storageLevel, using the same
 * child-pair layout and upgrade lookup as BaseCampController but without its tutorial checks.
 * Opening it sets the state to DETAILEMAP and the base camp music, and closing it returns to
 * WORLDMAP. The display is rebuilt from GameData.instance.campData each time the screen is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Camp2Controller : MonoBehaviour
{
    public AlertManager alertManager;

    void OnEnable()
    {
        GameData.instance.stateData.gameState = GAMESTATE.DETAILEMAP;
        SetBaseCamp();
        GlobalData.bgSound = BGSOUND.BASECAMP;
    }

    void OnDisable()
    {
        GameData.instance.stateData.gameState = GAMESTATE.WORLDMAP;
        GlobalData.bgSound = BGSOUND.WORLDMAP;
    }

    /// <summary>
    /// Child 2 or 3 shows badLevel and child 4 or 5 shows storageLevel. The second child of each
    /// pair is shown at level 1 or above, with "LV n" in its first child.
    /// </summary>
    public void SetBaseCamp()
    {
        if(GameData.instance.campData.badLevel == 0)
        {
            transform.GetChild (2).gameObject.SetActive (true);
			transform.GetChild (3).gameObject.SetActive (false);
        }
        else
        { 
            transform.GetChild (2).gameObject.SetActive (false);
			transform.GetChild (3).gameObject.SetActive (true);
			transform.GetChild (3).GetChild (0).GetComponent<Text> ().text = "LV " + GameData.instance.campData.badLevel;
        }
        
		if(GameData.instance.campData.storageLevel == 0)
		{
			transform.GetChild (4).gameObject.SetActive (true);
			transform.GetChild (5).gameObject.SetActive (false);
		}
		else
		{
			transform.GetChild (4).gameObject.SetActive (false);
			transform.GetChild (5).gameObject.SetActive (true);
			transform.GetChild (5).GetChild (0).GetComponent<Text> ().text =  "LV " + GameData.instance.campData.storageLevel;
        }
    }
    
    /// <summary>
    /// Only BAD and STORAGE are handled here. Any other index leaves popupName at NONE and level at
    /// 0.
    /// </summary>
    public void ClickUpgrade(int _popupIndex)
    {
        POPUP popupName = POPUP.NONE;
        int level = 0;

        switch(_popupIndex)
        {
            case (int)POPUP.BAD:
                popupName = POPUP.BAD;
                level = GameData.instance.campData.badLevel + 1;
                TutorialManager.instance.CheckTutorial(2);
                break;

            case (int)POPUP.STORAGE:
                popupName = POPUP.STORAGE;
                level = GameData.instance.campData.storageLevel + 1;
                TutorialManager.instance.CheckTutorial(6);
                break;
        }

        // The first table entry for this facility at its next level opens the upgrade alert. If
        // there is no such entry, nothing happens.
        foreach(UpgradeLevel up in GameData.instance.upgradeLevel)
        {
            if(up.popupIndex == popupName && up.upgradeLevel == level)
            {
                alertManager.ShowUpgradeAlert(popupName, level, up.itemList);
                break;
            }
        }
    }
}
