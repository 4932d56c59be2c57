/*
 * Title screen that calls FileManager.LoadNewFile on start and plays background track index 6 if
 * music is on. On any key or mouse button it hides itself and shows the menu, unless an exit or
 * failure alert is open. On Android the back key opens the exit alert instead.
 */
using UnityEngine;

public class TitleController : MonoBehaviour {
    public GameObject menuObject;
    public SoundManager soundManager;
    public FileManager fileManager;

    public GameObject exitAlert;
    public GameObject faildAlert;

    // Use this for initialization
    void Start () {
        fileManager.LoadNewFile();
        if (GlobalData.isMusic)
        {
            soundManager.PlayBgm(6);
    }
    }

	// Update is called once per frame
	void Update () {
        if (!exitAlert.activeSelf && !faildAlert.activeSelf)
        {
            if (Input.anyKey)
            {
                if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
                {
                    exitAlert.SetActive(true);
                    return;
                }
                menuObject.SetActive(true);
                this.gameObject.SetActive(false);
            }
        }
    }
}
