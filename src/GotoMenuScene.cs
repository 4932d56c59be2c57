/*
 * Animator state behaviour that clears the play flag and loads the menu scene when its state is
 * exited.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class GotoMenuScene : StateMachineBehaviour {
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GlobalData.isPlayGame = false;
        SceneManager.LoadScene("MenuScene");
    }
}
