/*
 * Clicking this collider shows openObject if it is hidden, but only on the world map with no popup
 * or tutorial alert open.
 */
using UnityEngine;

public class TouchOpenObject : MonoBehaviour {
    public GameObject openObject;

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

        if (!openObject.activeSelf)
        {
            openObject.SetActive(true);
        }
    }
}
