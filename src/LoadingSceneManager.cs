/*
 * Loads a scene through an in-between loading scene. The static LoadScene records the target and
 * opens LoadingScene, whose Start runs a coroutine that loads the target asynchronously. The
 * coroutine eases a fill bar toward the load progress and activates the new scene only once the
 * bar is full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class LoadingSceneManager : MonoBehaviour {
    public static string nextScene;

    [SerializeField]
    private Image progressBar;

    private string nextSceneName;

    // Use this for initialization
    void Start () {
        StartCoroutine(LoadScene());
	}

    public static void LoadScene(string sceneName)
    {
        nextScene = sceneName;
        SceneManager.LoadScene("LoadingScene");
    }

    IEnumerator LoadScene()
    {
        yield return null;

        AsyncOperation op = SceneManager.LoadSceneAsync(nextScene);
        // With activation off, Unity holds progress at 0.9 and never finishes, so the loop waits
        // for the bar to reach 1 before letting the scene switch.
        op.allowSceneActivation = false;

        float timer = 0.0f;
        while(!op.isDone)
        {
            yield return null;
            timer += Time.deltaTime;

            if (op.progress >= 0.9f)
            {
                progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, 1f, timer);
                if (progressBar.fillAmount == 1.0f)
                {
                    op.allowSceneActivation = true;
                }
            }
            else
            {
                progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, op.progress, timer);
                if (progressBar.fillAmount >= op.progress)
                {
                    timer = 0f;
                }
            }
        }
    }

    
}
