/*
 * Parents the detail-map popups and relays calls between them and the wider UI. Each child other
 * than indexes 0 and 14 carries a SearchProcess keyed by mapName. The Set methods write tables and
 * timings into the matching child, ShowDetailMap activates one child, which starts its search, and
 * CloseMap deactivates them again. The remaining methods pass SearchProcess calls straight on to
 * GameUiManager or PopupManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class DetailPopupController : MonoBehaviour
{
    public GameUiManager gameUiManager;
    public PopupManager popupManager;
    public FileManager fileManager;

    void Start()
    {
        // Compares the screen with a 16:9 shape by cross-multiplying: for a 2340x1080 screen,
        // 21060 exceeds 17280, so every child is stretched on x by 21060/17280 = 1.21875; when the
        // two products are equal, as for 1920x1080, no child is touched and the logged scale stays
        // 0.
        float _width = Screen.width * 9;
        float _height = Screen.height * 16;
        float _scale = 0;
        if (_width < _height)
        {
            _scale = _height / _width;
            foreach (Transform _child in transform)
            {
                _child.transform.localScale = new Vector3(1, _scale, 1);
            }
        }
        else if (_height < _width)
        {
            _scale = _width / _height;
            foreach (Transform _child in transform)
            {
                _child.transform.localScale = new Vector3(_scale, 1, 1);
            }
        }
        Debug.Log("width : " + _width + ", height : " + _height + ", scale : " + _scale);
    }

    public void OpenSearchUi(int _trapCount, int _trapState1, int _trapState2)
    {
        gameUiManager.OpenSearchUi(_trapCount, _trapState1,_trapState2);
    }

    public void CloseSearchUi()
    {
        gameUiManager.CloseSearchUi();
    }

    public void CloseMap()
    {
        // Deactivating a child runs the OnDisable of any SearchProcess on it, which closes the
        // search UI and removes the drops; the tutorial check follows once the popup is gone.
        foreach (Transform _child in transform)
        {
            if (_child.gameObject.activeSelf)
            {
                _child.gameObject.SetActive(false);
            }
        }
        if (GameData.instance.tutorial[10])
        {
            TutorialManager.instance.CheckTutorial(12);
        }
    }

    public void BattleStart(int _monsterNum)
    {
        popupManager.BattleStart(_monsterNum);
    }


    public void AddSearchText(string _text)
    {
        gameUiManager.AddSearchText(_text);
    }

    /// <summary>
    /// Opens the popup for the player's location: child 0 for BASECAMP, child 14 for CAMP2,
    /// otherwise the first other child whose mapName matches, and nothing if none does.
    /// </summary>
    public void ShowDetailMap()
    {
        //출발장소에 따라 팝업 생성
        if (GameData.instance.stateData.playerLocal == DETAILMAP.BASECAMP)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (GameData.instance.stateData.playerLocal == DETAILMAP.CAMP2)
        {
            transform.GetChild(14).gameObject.SetActive(true);
        }
        else
        {
            foreach (Transform _child in transform)
            {
                //0,14는 예외 출발지가 아닌경우 팝업을 생성하지않음
                if (_child.GetSiblingIndex() > 0 && _child.GetSiblingIndex() != 14 && GameData.instance.stateData.playerLocal == _child.GetComponent<SearchProcess>().mapName)
                {
                    _child.gameObject.SetActive(true);
                    break;
                }
            }
        }
    }

    public void SetDropTable(DETAILMAP _map, List<SearchProcess.DropTable> _dropTable)
    {
        // The index tests come first, so by short-circuiting mapName is read only from children
        // other than 0 and 14; only the first matching child is updated, and a map with no child
        // leaves everything unchanged.
        foreach (Transform _child in transform)
        {
            //0,14는 예외
            if (_child.GetSiblingIndex() > 0 && _child.GetSiblingIndex() != 14 && _map == _child.GetComponent<SearchProcess>().mapName)
            {
                _child.GetComponent<SearchProcess>().SetDropTable(_dropTable);
                break;
            }
        }
    }


    public void SetMonsterTable(DETAILMAP _map, List<SearchProcess.MonsterTable> _monsterTable)
    {
        foreach (Transform _child in transform)
        {
            //0,14는 예외
            if (_child.GetSiblingIndex() > 0 && _child.GetSiblingIndex() != 14 && _map == _child.GetComponent<SearchProcess>().mapName)
            {
                _child.GetComponent<SearchProcess>().SetMonsterTable(_monsterTable);
                break;
            }
        }
    }

    public void SetMapData(DETAILMAP _map, int _itemTime, int _monsterTime, int _trapTime, int _trapCount, int _trapState1, int _trapState2)
    {
        foreach (Transform _child in transform)
        {
            //0,14는 예외
            if (_child.GetSiblingIndex() > 0 && _child.GetSiblingIndex() != 14 && _map == _child.GetComponent<SearchProcess>().mapName)
            {
                // These values are read by the child's OnEnable, which passes the three intervals
                // to GameTimer.StartSearch and the trap values to the search UI, so they take
                // effect the next time that map is opened.
                _child.GetComponent<SearchProcess>().searchInterval = _itemTime;
                _child.GetComponent<SearchProcess>().monsterInterval = _monsterTime;
                _child.GetComponent<SearchProcess>().trapInterval = _trapTime;
                _child.GetComponent<SearchProcess>().trapCount = _trapCount;
                _child.GetComponent<SearchProcess>().trapState1 = _trapState1;
                _child.GetComponent<SearchProcess>().trapState2 = _trapState2;
                break;
            }
        }
    }

    public void CreateTrap(int _trapNum)
    {
        popupManager.CreateTrap(_trapNum);
    }

    public void CreateDropItem(int _itemNum, bool _isFixItem, int _itemIndex,bool _isRare)
    {
        popupManager.CreateDropItem(_itemNum,_isFixItem, _itemIndex, _isRare);
    }


    public void DeleteAllDropItem()
    {
        popupManager.DeleteAllDropItem();
    }

    public bool CheckInstallItem(int _itemIndex)
    {
        return popupManager.CheckInstallItem(_itemIndex);
    }
}
