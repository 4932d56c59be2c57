/*
 * Opens each alert popup by switching on a fixed child of this object, chosen by its position
 * among the children, and passes any data to that child's controller. Activation always comes
 * before the data call, so the child's OnEnable runs first and the setter's text or sprites are
 * applied after it. Popup controllers reach back here through transform.parent to open a follow-up
 * alert, as BuyItemAlert and ExitAlertController do. Reordering the children in the hierarchy
 * changes which popup each method opens. Child 8 serves both the move and the search alert, and
 * child 4 both the death alert and ResetPlayer.
 */
using System.Collections.Generic;
using UnityEngine;

public class AlertManager : MonoBehaviour
{
    public GameObject worldMapAlert;
    public FileManager fileManager;

    public void ShowWorldMapAlert()
    {
        // Outside the detail-map and battle states this call does nothing.
        if (GameData.instance.stateData.gameState == GAMESTATE.DETAILEMAP || GameData.instance.stateData.gameState == GAMESTATE.BATTLE)
        {
            // Until tutorial step 8 has been seen, the tutorial is shown in place of the alert, so
            // the first qualifying call only starts the tutorial.
            if(!GameData.instance.tutorial[8])
            {
                TutorialManager.instance.CheckTutorial(8);
            }
            else {
                worldMapAlert.SetActive(true);
            }
            
        }
    }

    public void ShowPlayerDieAlert()
    {
        transform.GetChild(4).gameObject.SetActive(true);
    }

    public void ShowNomalAlert()
    {
        transform.GetChild(6).gameObject.SetActive(true);
    }

    public void ExitNomalAlert()
    {
        transform.GetChild(6).gameObject.SetActive(false);
    }

    public void ShowNomalOkAlert(int _popupState)
    {
        transform.GetChild(7).gameObject.SetActive(true);
        // SetPopup fills only the message, so its text replaces whatever the previous popup number
        // left in the shared child.
        transform.GetChild(7).GetComponent<NomalOkAlertComtroller>().SetPopup(_popupState);
    }

    public void ShowExitAlert()
    {
        transform.GetChild(5).gameObject.SetActive(true);
    }

    public void ShowMoveAlert(DETAILMAP _map, int _distance)
    {
        transform.GetChild(8).gameObject.SetActive(true);
        transform.GetChild(8).GetComponent<MoveSearchAlertController>().SetMoveData(_map, _distance);
    }

    public void ShowSearchAlert(DETAILMAP _map)
    {
        transform.GetChild(8).gameObject.SetActive(true);
        transform.GetChild(8).GetComponent<MoveSearchAlertController>().SetSearchData(_map);
    }

    public void ShowUpgradeAlert(POPUP _targetName, int _targetLevel, List<MaterialItem> _itemList)
    {
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(0).GetComponent<UpgradeAlertController>().SetUpgrade(_targetName, _targetLevel, _itemList);
    }

    public void ShowMessageAlert(int state)
    {
        transform.GetChild(9).gameObject.SetActive(true);
        transform.GetChild(9).GetComponent<MessageAlertController>().SetMessageAlert(state);
    }

    public void ShowDeleItemAlert(Slot slot)
    {
        transform.GetChild(3).gameObject.SetActive(true);
        transform.GetChild(3).GetComponent<DelItemAlertController>().SetItem(slot);
    }

    public void ShowExplanAlert(Slot slot)
    {
        transform.GetChild(10).gameObject.SetActive(true);
        // The item image is loaded from Resources under "item/" plus the item's image name. The
        // name is written first in red, and the description is then appended on the next line.
        transform.GetChild(10).GetChild(5).GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("item/" + slot.item.itemImage);
        transform.GetChild(10).GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "<color=#ff0000>" + slot.item.itemName +"</color>\n";
        transform.GetChild(10).GetChild(3).GetComponent<UnityEngine.UI.Text>().text += slot.item.discription + "\n";

    }

    public void ShowTrapMessageAlert(int _state, ABILITY _debuff)
    {
        transform.GetChild(11).gameObject.SetActive(true);
        transform.GetChild(11).GetComponent<TrapMessageAlertController>().SetTrapMessageAlert(_state, _debuff);
    }

    public void ShowBuyItem(int _state)
    {
        transform.GetChild(12).gameObject.SetActive(true);
        transform.GetChild(12).GetComponent<BuyItemAlert>().SetBuyItemAlert(_state);
    }

    public void ResetPlayer() {
        // Child 4 is not activated here; the death alert's controller is called directly to
        // restore the player.
        transform.GetChild(4).GetComponent<PlayDieAlertController>().ResetPlayer();
    }

    public void ShowNotGoldAlert()
    {
        transform.GetChild(13).gameObject.SetActive(true);
    }

    public void ShowEndingAlert()
    {
        transform.GetChild(14).gameObject.SetActive(true);
    }
}
