/*
 * Routes calls to the popup objects under this transform: resets of the crafting and BAD popups,
 * upgrade requests, battle start, and drop-item, trap and install checks that rely on fixed child
 * positions (child 0 for drops, 16 for battle, 17 for inventory).
 */
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    public AlertManager alertManager;
    public BadPopupController badPopupController;
    public MakeItemController ovenPopup;
    public MakeItemController sewingPopup;
    public MakeItemController worktablePopup;

    public void ResetPopup(POPUP _popup)
    {
        // Only the BAD popup and the three crafting popups have a reset; other values do nothing.
        switch (_popup)
        {
            case POPUP.BAD:
                badPopupController.ResetButton();
                break;
            case POPUP.OVEN:
                ovenPopup.ResetButton();
                break;
            case POPUP.SEWING:
                sewingPopup.ResetButton();
                break;
            case POPUP.WORKTABLE:
                worktablePopup.ResetButton();
                break;
        }
    }

    public void ClickUpgrade(int _popupIndex)
    {
        // Unmatched indices leave popup NONE and level 0, which no entry matches.
        POPUP popup = POPUP.NONE;
        int level = 0;

        switch (_popupIndex)
        {
            case (int)POPUP.BAD:
                popup = POPUP.BAD;
                // The requested level is one above the current; e.g. oven level 2 searches for the
                // OVEN entry with upgradeLevel 3.
                level = GameData.instance.campData.badLevel + 1;
                break;
            case (int)POPUP.OVEN:
                popup = POPUP.OVEN;
                level = GameData.instance.campData.ovenLevel + 1;
                break;
            case (int)POPUP.SEWING:
                popup = POPUP.SEWING;
                level = GameData.instance.campData.sewingLevel + 1;
                break;
            case (int)POPUP.HOBBY:
                popup = POPUP.HOBBY;
                level = GameData.instance.campData.hobbyLevel + 1;
                break;
            case (int)POPUP.WORKTABLE:
                popup = POPUP.WORKTABLE;
                level = GameData.instance.campData.worktableLevel + 1;
                break;
            case (int)POPUP.STORAGE:
                popup = POPUP.STORAGE;
                level = GameData.instance.campData.storageLevel + 1;
                break;
        }

        // Only the first matching entry opens the alert; when none exists no alert appears, but
        // the sound still plays.
        foreach (UpgradeLevel item in GameData.instance.upgradeLevel)
        {
            if (item.popupIndex == popup && item.upgradeLevel == level)
            {
                alertManager.ShowUpgradeAlert(popup, level, item.itemList);
                break;
            }
        }

        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    public void BattleStart(int _monsterNum)
    {
        // Activating first runs BattleProcess.OnEnable, which sets up the countdown, before the
        // monster is assigned; the monster must be set before the battle starts because
        // StartBattle uses it.
        transform.GetChild(16).gameObject.SetActive(true);
        transform.GetChild(16).GetComponent<BattleProcess>().SetBattleMonster(_monsterNum);
    }

    public void CreateTrap(int _trapNum)
    {
        transform.GetChild(0).GetComponent<DropItemController>().CreateTrap(_trapNum);
    }

    public void CreateDropItem(int _itemNum, bool _isFixItem, int _itemIndex, bool _isRare)
    {
        transform.GetChild(0).GetComponent<DropItemController>().CreateDropItem(_itemNum, _isFixItem, _itemIndex, _isRare);
    }

    public void DeleteAllDropItem()
    {
        transform.GetChild(0).GetComponent<DropItemController>().DeleteAllDropItem();
    }

    public bool CheckInstallItem(int _itemIndex)
    {
        return transform.GetChild(17).GetComponent<InvenController>().CheckInstallItem(_itemIndex);
    }
}
