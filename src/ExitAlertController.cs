/*
 * A confirmation popup for quitting to the main menu. GameData.isTutorialAlert is set while the
 * popup is shown and cleared when it is hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitAlertController : MonoBehaviour
{
    public FileManager fileManager;
    public Sprite[] btnCancle;
    public Sprite[] btnCheck;

    private void OnEnable()
    {
        GameData.instance.isTutorialAlert = true;
        transform.GetChild(4).GetComponent<UnityEngine.UI.Image>().sprite = btnCancle[(int)GlobalData.language];
        transform.GetChild(5).GetComponent<UnityEngine.UI.Image>().sprite = btnCheck[(int)GlobalData.language];
        transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 163);
        transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = XmlManager.instance.GetLocalizingText(1, 166);

        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }
    private void OnDisable()
    {
        GameData.instance.isTutorialAlert = false;
        GlobalData.effectSound = EFFECTSOUND.POPUP;
    }

    public void ClickMainMenu()
    {
        gameObject.SetActive(false);
        // Message alert 3 is the only state its Update never closes, so the saving message stays
        // visible until the scene load replaces it.
        transform.parent.GetComponent<AlertManager>().ShowMessageAlert(3);
        fileManager.SaveNewFile();
        GlobalData.isPlayGame = false;
        // The game is saved before MenuScene is loaded.
        SceneManager.LoadScene("MenuScene");
    }
}
