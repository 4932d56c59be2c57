/*
 * Main menu that shows the continue button only when save data exists and picks the start and
 * continue sprites by language. It starts a new game through IntroScene or continues a saved one
 * through the loading scene into PlayScene, setting isLoadGame to match.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    public GameObject ExitAlert;
    public GameObject ContinueAlert;
    public SoundManager soundManager;

    public Sprite[] btnStart;
    public Sprite[] btnContinue;

    // Use this for initialization
    void Start()
    {
        if (GlobalData.isSaveData)
        {
            transform.GetChild(4).gameObject.SetActive(true);
        }
        // Both sprite arrays are indexed by the LANGUAGE value, so each needs one entry per
        // language.
        transform.GetChild(3).GetComponent<Image>().sprite = btnStart[(int)GlobalData.language];
        transform.GetChild(4).GetComponent<Image>().sprite = btnContinue[(int)GlobalData.language];
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            ExitAlert.SetActive(true);
            return;
        }
    }

    public void ClickStart()
    {
        if (GlobalData.isSaveData)
        {
            // With a save present, starting fresh first asks for confirmation.
            this.ContinueAlert.SetActive(true);
        }
        else
        {
            PlayGame();
        }

    }

    public void ClickContinu()
    {
        GlobalData.isLoadGame = true;
        LoadingSceneManager.LoadScene("PlayScene");
    }

    public void PlayGame()
    {
        GlobalData.isLoadGame = false;
        SceneManager.LoadScene("IntroScene");
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
