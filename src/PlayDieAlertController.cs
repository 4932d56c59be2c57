using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Player death popup. It either restarts at the base camp with an emptied bag, or deletes the save
/// and returns to the menu.
/// </summary>
public class PlayDieAlertController : MonoBehaviour
{
    public DetailPopupController detailPopupController;
    public Inventory invenBag;
    public GameUiManager gameUiManager;
    public FileManager fileManager;
    public MoveProcess moveProcess;

    private void OnEnable()
    {
        transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 165);
        transform.GetChild(4).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 194);
        transform.GetChild(6).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 198);
    }

    private void OnDisable()
    {
        
    }

    public void ResetPlayer()
    {
        // The state is reset before the UI refreshes below, so the hunger, stamina and life
        // displays read the new value of 50.
        GameData.instance.stateData.playerLocal = DETAILMAP.BASECAMP;
        GameData.instance.stateData.gameState = GAMESTATE.DETAILEMAP;
        GameData.instance.stateData.isBattle = false;
        GameData.instance.playData.hunger = 50;
        gameUiManager.SetHunger();
        GameData.instance.playData.stamina =  50;
        gameUiManager.SetStamina();
        GameData.instance.playData.life = 50;
        gameUiManager.SetLife();
        // Every bag item is lost when the player revives.
        invenBag.DeleteAllItem();
        transform.gameObject.SetActive(false);
        // The popup is closed before the map reloads. The detail map is closed and reopened so it
        // is rebuilt for the base camp.
        moveProcess.SetLoadMap();
        detailPopupController.CloseMap();
        detailPopupController.ShowDetailMap();
    }

    public void GotoMainMenu()
    {
        // The save file is deleted before leaving, so this run cannot be continued from the menu.
        // Play ends first, as at the exit alert, so the save cannot mark the game resumable again.
        GlobalData.isPlayGame = false;
        fileManager.DeleteSaveFile();
        SceneManager.LoadScene("MenuScene");
    }
}
