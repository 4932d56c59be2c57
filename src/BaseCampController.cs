/*
 * Shows the base camp screen and lets the player ask to upgrade one of its facilities. Opening the
 * screen sets the game state to DETAILEMAP, runs tutorial check 1, draws every facility from
 * GameData.instance.campData, and sets the base camp music. Closing it returns the state to
 * WORLDMAP. ClickUpgrade finds the upgrade entry for the next level and gives its material list to
 * AlertManager. UpgradeAlertController calls SetBaseCamp again after a facility reaches level 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseCampController : MonoBehaviour
{
    public AlertManager alertManager;

    void OnEnable()
    {
        // SetBaseCamp runs after the state and tutorial check are set, so the facility display
        // matches current campData whenever the screen appears.
        GameData.instance.stateData.gameState = GAMESTATE.DETAILEMAP;
        TutorialManager.instance.CheckTutorial(1);
        SetBaseCamp();
        GlobalData.bgSound = BGSOUND.BASECAMP;
    }

	private void OnDisable()
	{
        // Closing the screen always resets the state to WORLDMAP, runs tutorial check 9 and
        // switches the music.
        GameData.instance.stateData.gameState = GAMESTATE.WORLDMAP;
        TutorialManager.instance.CheckTutorial(9);
        GlobalData.bgSound = BGSOUND.WORLDMAP;
    }

    /// <summary>
    /// Every facility uses a pair of children. The lower index is shown at level 0, and the higher
    /// index is shown at level 1 or above with "LV n" written into its first child. The pairs are
    /// badLevel 2/3, hobbyLevel 4/5, ovenLevel 6/7, sewingLevel 8/9, storageLevel 10/11 and
    /// worktableLevel 12/13.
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

		if(GameData.instance.campData.hobbyLevel == 0)
		{
            transform.GetChild (4).gameObject.SetActive (true);
			transform.GetChild (5).gameObject.SetActive (false);
		}
		else
		{
            transform.GetChild (4).gameObject.SetActive (false);
			transform.GetChild (5).gameObject.SetActive (true);
			transform.GetChild (5).GetChild (0).GetComponent<Text> ().text = "LV " + GameData.instance.campData.hobbyLevel;
		}

		if(GameData.instance.campData.ovenLevel == 0)
		{
			transform.GetChild (6).gameObject.SetActive (true);
			transform.GetChild (7).gameObject.SetActive (false);
            // Child 1 follows the oven. It is hidden at ovenLevel 0, and at ovenLevel 2 it is
            // shown next to child 7 reading "LV 2".
            transform.GetChild (1).gameObject.SetActive (false);
		}
		else
		{
			transform.GetChild (6).gameObject.SetActive (false);
			transform.GetChild (7).gameObject.SetActive (true);
            transform.GetChild (1).gameObject.SetActive (true);
			transform.GetChild (7).GetChild (0).GetComponent<Text> ().text = "LV " + GameData.instance.campData.ovenLevel;
		}

		if(GameData.instance.campData.sewingLevel == 0)
		{
			transform.GetChild (8).gameObject.SetActive (true);
			transform.GetChild (9).gameObject.SetActive (false);
		}
		else
		{
			transform.GetChild (8).gameObject.SetActive (false);
			transform.GetChild (9).gameObject.SetActive (true);
			transform.GetChild (9).GetChild (0).GetComponent<Text> ().text = "LV " + GameData.instance.campData.sewingLevel;
		}

		if(GameData.instance.campData.storageLevel == 0)
		{
			transform.GetChild (10).gameObject.SetActive (true);
			transform.GetChild (11).gameObject.SetActive (false);
		}
		else
		{
			transform.GetChild (10).gameObject.SetActive (false);
			transform.GetChild (11).gameObject.SetActive (true);
			transform.GetChild (11).GetChild (0).GetComponent<Text> ().text =  "LV " + GameData.instance.campData.storageLevel;
        }

		if(GameData.instance.campData.worktableLevel == 0)
		{
			transform.GetChild (12).gameObject.SetActive (true);
			transform.GetChild (13).gameObject.SetActive (false);
		}
		else
		{
			transform.GetChild (12).gameObject.SetActive (false);
			transform.GetChild (13).gameObject.SetActive (true);
			transform.GetChild (13).GetChild (0).GetComponent<Text> ().text =  "LV " + GameData.instance.campData.worktableLevel;
		}
    }

    /// <summary>
    /// _popupIndex must be a POPUP value passed as an int. Each facility looks up its current level
    /// plus one and runs its own tutorial check.
    /// </summary>
    public void ClickUpgrade(int _popupIndex)
    {
        POPUP popupName = POPUP.NONE;
        int level = 0;

        // Any index not listed here leaves popupName at NONE and level at 0, so only a NONE entry
        // at level 0 in the table could match it.
        switch(_popupIndex)
        {
            case (int)POPUP.BAD:
                popupName = POPUP.BAD;
                level = GameData.instance.campData.badLevel + 1;
                TutorialManager.instance.CheckTutorial(2);
                break;
            case (int)POPUP.OVEN:
                popupName = POPUP.OVEN;
                level = GameData.instance.campData.ovenLevel + 1;
                TutorialManager.instance.CheckTutorial(3);
                break;
            case (int)POPUP.SEWING:
                popupName = POPUP.SEWING;
                level = GameData.instance.campData.sewingLevel + 1;
                TutorialManager.instance.CheckTutorial(5);
                break;
            case (int)POPUP.HOBBY:
                popupName = POPUP.HOBBY;
                level = GameData.instance.campData.hobbyLevel + 1;
                TutorialManager.instance.CheckTutorial(7);
                break;
            case (int)POPUP.WORKTABLE:
                popupName = POPUP.WORKTABLE;
                level = GameData.instance.campData.worktableLevel + 1;
                TutorialManager.instance.CheckTutorial(4);
                break;
            case (int)POPUP.STORAGE:
                popupName = POPUP.STORAGE;
                level = GameData.instance.campData.storageLevel + 1;
                TutorialManager.instance.CheckTutorial(6);
                break;
        }

        // Only the first entry with the same facility and target level is used. With badLevel 2,
        // for example, the search looks for BAD level 3. If no entry exists for the next level, no
        // alert appears.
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
