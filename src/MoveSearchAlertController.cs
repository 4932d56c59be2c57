/*
 * One popup confirms either a move to another map area or a search of the current area.
 * SetMoveData shows the move button, child 5, and SetSearchData the search button, child 6. Both
 * setters mark gamePopup as MOVEALERT, and each click handler sets it back to NONE before hiding
 * the popup.
 */
using UnityEngine;

public class MoveSearchAlertController : MonoBehaviour
{
    public MoveProcess moveProcess;
    public DetailPopupController detailPopup;

    public Sprite[] btnCancle;
    public Sprite[] btnCheck;

    public void SetMoveData(DETAILMAP _map, int _distance)
    {
        GameData.instance.stateData.gamePopup = POPUP.MOVEALERT;
        // The distance is shown as hours and minutes: 135 gives "2h15m", and 45 gives "45m" with
        // no hour part.
        int hour = _distance / 60;
        int minute = _distance % 60;
        // The map's enum value minus one indexes text table 5 for the area name and table 7 for
        // its description.
        string tempName = XmlManager.instance.GetLocalizingText(5, (int)_map - 1);
        if (hour > 0)
        {
            transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = tempName + "(<color=#ff9000>" + hour + "h" + minute + "m</color>)";
        }
        else  
        {
            transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = tempName + "(<color=#ff9000>" + minute + "m</color>)";
        }

        transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(7, (int)_map - 1);
        transform.GetChild(5).gameObject.SetActive(true);
        transform.GetChild(6).gameObject.SetActive(false);
        transform.GetChild(4).GetComponent<UnityEngine.UI.Image>().sprite = btnCancle[(int)GlobalData.language];
        transform.GetChild(5).GetComponent<UnityEngine.UI.Image>().sprite = btnCheck[(int)GlobalData.language];
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    public void SetSearchData(DETAILMAP _map)
    {
        GameData.instance.stateData.gamePopup = POPUP.MOVEALERT;
        // The search title names the player's current location, while the description comes from
        // the map that was passed in.
        transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(5, (int)GameData.instance.stateData.playerLocal - 1);
        transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(7, (int)_map - 1);
        transform.GetChild(5).gameObject.SetActive(false);
        transform.GetChild(6).gameObject.SetActive(true);
        transform.GetChild(4).GetComponent<UnityEngine.UI.Image>().sprite = btnCancle[(int)GlobalData.language];
        transform.GetChild(6).GetComponent<UnityEngine.UI.Image>().sprite = btnCheck[(int)GlobalData.language];
         GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    public void ClickMove()
    {
        // The move is started before the popup state returns to NONE.
        moveProcess.StartMove();
        GameData.instance.stateData.gamePopup = POPUP.NONE;
        gameObject.SetActive(false);
        GlobalData.effectSound = EFFECTSOUND.MOVE;        
    }

    public void ClickSearch()
    {
        // Unlike ClickMove, this handler sets no effect sound.
        detailPopup.ShowDetailMap();
        GameData.instance.stateData.gamePopup = POPUP.NONE;
        gameObject.SetActive(false);
    }

    public void ClickCancle()
    {
        GameData.instance.stateData.gamePopup = POPUP.NONE;
        gameObject.SetActive(false);
    }
}
