/*
 * Turns a press and release on this collider into a map-point click. OnMouseDown arms isSelect and
 * leaving the collider disarms it. OnMouseUp forwards to the parent MapPointContriller only when
 * still armed, on the world map with no popup or tutorial alert, and not over a UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchView : MonoBehaviour {
    bool isSelect;

    void OnMouseUp()
    {
        if (GameData.instance.stateData.gameState != GAMESTATE.WORLDMAP || GameData.instance.stateData.gamePopup != POPUP.NONE)
        {
            return;
        }

        if (GameData.instance.isTutorialAlert)
        {
            return;
        }
        
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }

        if (isSelect)
        {
            transform.parent.GetComponent<MapPointContriller>().ClickView();
            isSelect = false;
        }
    }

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
        isSelect = true;
    }

    void OnMouseExit()
    {
        if (isSelect)
        {
            isSelect = false;
        }
    }
}
