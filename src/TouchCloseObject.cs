/*
 * Clicking this collider hides closeObject if it is shown, but only on the world map with no popup
 * or tutorial alert open.
 */
using UnityEngine;

public class TouchCloseObject : MonoBehaviour {
    public GameObject closeObject;

    void OnMouseDown()
    {
        if (GameData.instance.stateData.gameState != GAMESTATE.WORLDMAP || GameData.instance.stateData.gamePopup != POPUP.NONE)
        {
            return;
        }

        if (GameData.instance.isTutorialAlert)
        {
            return;
        }

        if (closeObject.activeSelf)
        {
            closeObject.SetActive(false);
        }
    }
}
