/*
 * Plans and animates the player's travel between world-map locations. Start builds an undirected
 * weighted graph of 29 locations numbered like DETAILMAP, then runs Floyd–Warshall once to fill
 * the shortest-distance and next-hop tables. MoveMap turns a target into pathList and moveDistance
 * and shows a confirmation alert. StartMove converts the path into waypoints and enters the
 * MAPMOVE state, which Update advances leg by leg while the camera follows. Child 0 holds the
 * MoveMapCtr, child 2 is the resting marker, children 3 and 4 are moving markers picked by
 * direction, and children after index 4 are map points.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoveProcess : MonoBehaviour {
    public AlertManager alertManager;

    /// <summary>
    /// Nodes run from 1 to 29 and match DETAILMAP values, so array indices are the enum value minus
    /// 1.
    /// </summary>
    private static int MAX_NODE = 29;
    /// <summary>
    /// Marks "no direct edge". It is large, but adding two of them still fits in an int.
    /// </summary>
    private int INIT_VALUE = 9999999;
    private float speed = 3f;
    private int[,] distance = new int[MAX_NODE, MAX_NODE];
    /// <summary>
    /// path[i,j] holds the 1-based next node on the shortest route from node i+1 to node j+1.
    /// </summary>
    private int[,] path = new int[MAX_NODE, MAX_NODE];

     
    public int moveDistance;
    public List<int> pathList;

    private Vector3[] waypoints;
    private Vector3 currPosition;
    private int waypointIndex;
    private int aniIndex;

    // Use this for initialization
    void Start () {
        for (int i = 0; i < MAX_NODE; ++i)
        {
            for (int j = 0; j < MAX_NODE; ++j)
            {
                distance[i, j] = INIT_VALUE;
                if (i == j)
                {
                    distance[i, j] = 0;
                }
                path[i, j] = -1;
            }
        }
        // Edges are symmetric; for example, base camp (1) to beach (2) costs 30.
        AddNode(1, 2, 30);
        AddNode(1, 3, 40);
        AddNode(2, 4, 45);
        AddNode(3, 6, 45);
        AddNode(3, 5, 50);
        AddNode(4, 8, 25);
        AddNode(4, 7, 30);
        AddNode(6, 10, 90);
        AddNode(6, 12, 50);
        AddNode(8, 9, 65);
        AddNode(10, 11, 100);
        AddNode(12, 13, 50);
        AddNode(12, 21, 70);
        AddNode(13, 15, 60);
        AddNode(13, 14, 90);
        AddNode(21, 22, 60);
        AddNode(15, 16, 55);
        AddNode(22, 23, 35);
        AddNode(22, 24, 45);
        AddNode(16, 18, 50);
        AddNode(16, 17, 75);
        AddNode(23, 25, 65);
        AddNode(18, 19, 55);
        AddNode(18, 25, 75);
        AddNode(19, 20, 40);
        AddNode(25, 26, 85);
        AddNode(26, 27, 120);
        AddNode(22, 28, 80);
        AddNode(7, 29, 20);

        FloydWarshall();
    }

    public void SearchMap(DETAILMAP _moveMap)
    {
        alertManager.ShowSearchAlert(_moveMap);
    }

    public void MoveMap(DETAILMAP _moveMap)
    {
        pathList.Clear();

        // Relies on pathList being cleared just above, since the walk only appends. A target equal
        // to the current location goes to SearchMap instead.
        floyd_warshall_path((int)GameData.instance.stateData.playerLocal, (int)_moveMap);

        alertManager.ShowMoveAlert(_moveMap, moveDistance);
    }

    public void StartMove()
    {
        waypoints = new Vector3[pathList.Count];
        
        for(int i = 0; i < pathList.Count; ++i)
        {
            waypoints[i] = GetMapPos((DETAILMAP)pathList[i]);
            waypoints[i] = new Vector3(waypoints[i].x - 0.02f, waypoints[i].y - 0.4f, 0);
        }

        transform.GetChild(2).gameObject.SetActive(false);

        if(transform.GetChild(2).localPosition.x > waypoints[0].x)
        {
            aniIndex = 4;
        }
        else
        {
            aniIndex = 3;
        }
        // Speed is set so each leg takes time in proportion to its graph cost, using leg length /
        // cost * 50. A 1.5-unit leg of cost 30 gives 2.5 units per second, so it takes 0.6 s.
        int dis = distance[(int)GameData.instance.stateData.playerLocal - 1, pathList[0] - 1];
        float legLength = Vector3.Distance(transform.GetChild(2).localPosition, waypoints[0]);
        speed = legLength / dis * 50;

        // The move stat adds a percentage, so a move of 20 turns 2.5 into 3.0. Night hours (6 or
        // earlier, or after 20) and fog or storm each multiply the speed by 0.8.
        speed = speed + speed * (float)GameData.instance.playData.move / 100;

        if(GameTimer.instance.playHour <= 6 || GameTimer.instance.playHour > 20)
        {
            speed *= 0.8f;
        }

        if(GameData.instance.stateData.weather == WEATHER.FOG
            || GameData.instance.stateData.weather == WEATHER.STORM)
        {
            speed *= 0.8f;
        }

        transform.GetChild(aniIndex).gameObject.SetActive(true);
        transform.GetChild(aniIndex).localPosition = transform.GetChild(2).localPosition;
        waypointIndex = 0;
        // MAPMOVE hands control to Update, and the map labels stay hidden until arrival.
        GameData.instance.stateData.gameState = GAMESTATE.MAPMOVE;

        HideMapView();
    }

    private Vector3 GetMapPos(DETAILMAP _map)
    {
        Vector3 mapPos;
        mapPos = new Vector3();
        // Map points are the children after index 4; the last match wins, and if none matches, the
        // zero vector is returned.
        foreach (Transform child in transform)
        {
            if (child.GetSiblingIndex() > 4)
            {
                if(child.GetComponent<MapPointContriller>().mapName == _map)
                {
                    mapPos = child.transform.localPosition;
                }
            }
        }
        return mapPos;
    }

    // Update is called once per frame
    void Update () {
		if(GameData.instance.stateData.gameState == GAMESTATE.MAPMOVE)
        {
            currPosition = transform.GetChild(aniIndex).localPosition;
            if(waypointIndex < waypoints.Length)
            {
                transform.GetChild(aniIndex).localPosition = Vector3.MoveTowards(currPosition, waypoints[waypointIndex], speed * Time.deltaTime);
                transform.GetChild(0).GetComponent<MoveMapCtr>().SetMovePosition(currPosition);
                // Arrival is judged on the position from before this frame's step, so switching to
                // the next waypoint takes one extra frame.
                if (Vector3.Distance(waypoints[waypointIndex], currPosition) < 0.01f)
                {
                    waypointIndex++;
                    if (waypointIndex < waypoints.Length)
                    {
                        if(currPosition.x > waypoints[waypointIndex].x)
                        {
                            aniIndex = 4;
                            transform.GetChild(3).gameObject.SetActive(false);
                        }
                        else
                        {
                            aniIndex = 3;
                            transform.GetChild(4).gameObject.SetActive(false);
                        }
                        transform.GetChild(aniIndex).gameObject.SetActive(true);
                        transform.GetChild(aniIndex).localPosition = currPosition;

                        // Speed is worked out again for each leg from that leg's graph cost, with
                        // the same modifiers as StartMove.
                        int dis = distance[pathList[waypointIndex - 1] - 1, pathList[waypointIndex] - 1];
                        float legLength = Vector3.Distance(currPosition, waypoints[waypointIndex]);
                        speed = legLength / dis * 50;
                        speed = speed + speed * (float)GameData.instance.playData.move / 100;

                        if (GameTimer.instance.playHour <= 6 || GameTimer.instance.playHour > 20)
                        {
                            speed *= 0.8f;
                        }

                        if (GameData.instance.stateData.weather == WEATHER.FOG
                            || GameData.instance.stateData.weather == WEATHER.STORM)
                        {
                            speed *= 0.8f;
                        }
                    }
                }
            }
            else
            {
                // Past the last waypoint, the moving marker is swapped for the resting one, the
                // location becomes the path's last node, and the world-map state returns.
                transform.GetChild(aniIndex).gameObject.SetActive(false);
                transform.GetChild(2).gameObject.SetActive(true);
                transform.GetChild(2).localPosition = transform.GetChild(aniIndex).localPosition;
                GameData.instance.stateData.playerLocal = (DETAILMAP)(pathList[pathList.Count - 1]);

                GameData.instance.stateData.gameState = GAMESTATE.WORLDMAP;
                ShowMapView();
            }
        }
	}

    void AddNode(int _from, int _to, int _distance)
    {
        distance[_from - 1, _to - 1] = _distance;
        distance[_to - 1, _from - 1] = _distance;
    }

    /// <summary>
    /// Walks the next-hop table from v1 to v2, adding each 1-based node after the start. For
    /// example, base camp 1 to node 5 goes through node 3 (40 + 50), giving pathList [3, 5] and a
    /// moveDistance of 90.
    /// </summary>
    void floyd_warshall_path(int v1, int v2)
    {
        v1 = v1 - 1;
        v2 = v2 - 1;
        moveDistance = distance[v1, v2];
        int k = v1 + 1;
        do
        {
            k = path[k - 1, v2];
            pathList.Add(k);
        }
        while (k != v2 + 1);
    }

    public void FloydWarshall()
    {
        for (int i = 0; i < MAX_NODE; i++)
        {
            for (int j = 0; j < MAX_NODE; j++)
            {
                // Each entry starts as the direct target j+1, which is a real next hop only where
                // an edge exists; unreachable pairs keep it, along with a distance of INIT_VALUE.
                path[i, j] = (i != j) ? j + 1 : 0;
            }
        }

        for (int k = 0; k < MAX_NODE; k++)
        {
            for (int j = 0; j < MAX_NODE; j++)
            {
                for (int i = 0; i < MAX_NODE; i++)
                {
                    // Floyd–Warshall relaxation: when going through k is shorter, the first hop
                    // from i becomes the first hop toward k.
                    if (distance[i, k] + distance[k, j] < distance[i, j])
                    {
                        distance[i, j] = distance[i, k] + distance[k, j];
                        path[i, j] = path[i, k];
                    }
                }
            }
        }
    }

    public void SetMapName(int _index, string _name)
    {
        foreach (Transform child in transform)
        {
            if (child.GetSiblingIndex() > 4)
            {
                // _index is 0-based, so it matches the map point whose enum value is _index + 1,
                // and only the first match is renamed.
                if ((int)child.GetComponent<MapPointContriller>().mapName == _index +1 )
                {
                    child.GetChild(1).GetChild(0).GetComponent<TextMesh>().text = _name;
                    break;
                }
            }
        }
    }

    private void HideMapView()
    {
        foreach (Transform child in transform)
        {
            if (child.GetSiblingIndex() > 4)
            {
                child.GetChild(1).gameObject.SetActive(false);
            }
        }
    }
    private void ShowMapView()
    {
        foreach (Transform child in transform)
        {
            if (child.GetSiblingIndex() > 4)
            {
                child.GetChild(1).gameObject.SetActive(true);
            }
        }
    }

    public void ShowNotMoveAlert()
    {
        alertManager.ShowNomalOkAlert(11);
    }

    /// <summary>
    /// Places the resting marker on the current location with the same offset StartMove uses for
    /// waypoints, shows the labels and centres the camera there.
    /// </summary>
    public void SetLoadMap ()
    {
        Vector3 mapPos;
        mapPos = new Vector3();

        foreach (Transform child in transform)
        {
            if (child.GetSiblingIndex() > 4)
            {
                if(GameData.instance.stateData.playerLocal == child.GetComponent<MapPointContriller>().mapName)
                {
                    mapPos = child.transform.localPosition;
                }
            }
        }
        transform.GetChild(2).gameObject.SetActive(true);
        mapPos.x -= 0.02f;
        mapPos.y -= 0.4f;
        transform.GetChild(2).localPosition = mapPos;

        ShowMapView();

        transform.GetChild(0).GetComponent<MoveMapCtr>().SetMovePosition(mapPos);
    }
}
