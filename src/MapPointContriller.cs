/*
 * Map point that decides what a click does. Before tutorial flag 1 only the base camp is
 * reachable, and before flag 10 the meadow is reachable too. Otherwise it searches the current
 * location or asks MoveProcess on the parent to plan a move.
 */
using UnityEngine;

public class MapPointContriller : MonoBehaviour {

    public DETAILMAP mapName;

    void OnEnable()
    {
    }

    void OnDisable()
    {

    }

    public void ClickView()
    {
        if (!GameData.instance.tutorial[1]&& mapName != DETAILMAP.BASECAMP)
        {
            transform.parent.GetComponent<MoveProcess>().ShowNotMoveAlert();
            return;
        }

        if (!GameData.instance.tutorial[10] && mapName != DETAILMAP.BASECAMP && mapName != DETAILMAP.MEADOW)
        {
            transform.parent.GetComponent<MoveProcess>().ShowNotMoveAlert();
            return;
        }

        if (GameData.instance.stateData.playerLocal == mapName)
        {
            transform.parent.GetComponent<MoveProcess>().SearchMap(mapName);
        }
        else
        {
            transform.parent.GetComponent<MoveProcess>().MoveMap(mapName);
        }
    }
}
