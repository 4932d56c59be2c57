/*
 * When its animator state is exited, it loads the play scene through the loading-scene manager.
 */
using UnityEngine;

public class GotoPlayScene : StateMachineBehaviour {
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        LoadingSceneManager.LoadScene("PlayScene");
    }
}
