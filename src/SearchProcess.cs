/*
 * Runs one search area while its popup is active: OnEnable starts GameTimer with the area's
 * intervals, and OnDisable clears its icons and returns to the world map. Each frame Update polls
 * GameTimer for item, trap and monster events, and items and monsters are picked by rolling 0 to
 * 99 against cumulative percentages in dropList and monsterList. A picked monster starts a battle
 * through the parent DetailPopupController; item and trap creation then pause until the battle
 * ends, when GameData.dropItems turn into icons.
 */
using System.Collections.Generic;
using UnityEngine;

public class SearchProcess : MonoBehaviour
{
    public DETAILMAP mapName;        //맵 이름
    public int searchInterval;       //아이템 검색주기
    public int monsterInterval;      //몬스터 검색 주기
    public int trapInterval;         //함정 검색 주기
    public int trapCount;            //최대 함정수
    public int trapState1, trapState2;  //함정 난이도 1,2
    public List<DropTable> dropList;
    public List<MonsterTable> monsterList;
    /// <summary>
    /// Counts timer events since the popup opened and numbers the icons Item1, Item2 and so on;
    /// OnEnable resets it.
    /// </summary>
    int searchCount = 0;

    [System.Serializable]
    public class MonsterTable      // 몬스터 테이블
    {
        public int monsterNum;
        public int monsterPercent;

        public MonsterTable(int _monsterNum, int _monsterPercent)
        {
            monsterNum = _monsterNum;
            monsterPercent = _monsterPercent;
        }
    }

    [System.Serializable]
    public class DropTable          //드랍 테이블
    {
        public int itemIndex;
        /// <summary>
        /// Weights of all entries are summed in list order to form ranges over 0 to 99; a
        /// fixItemIndex of -1 marks an ordinary drop, and any higher value a rare one that depends
        /// on CheckInstallItem.
        /// </summary>
        public int dropPercent;
        public int fixItemIndex;

        public DropTable(int _itemIndex, int _dropPercent, int _fixItemIndex)
        {
            itemIndex = _itemIndex;
            dropPercent = _dropPercent;
            fixItemIndex = _fixItemIndex;
        }
    }




    private void OnEnable()
    {
        // State is set before the search UI opens and the timer starts, so an isBattle left from
        // an earlier visit cannot pause this one.
        GameData.instance.stateData.gameState = GAMESTATE.DETAILEMAP;
        searchCount = 0;
        GameData.instance.stateData.isBattle = false;
        transform.parent.GetComponent<DetailPopupController>().OpenSearchUi(trapCount, trapState1, trapState2);
        GameTimer.instance.StartSearch(searchInterval, monsterInterval, trapInterval);
        if(mapName == DETAILMAP.MEADOW)
        {
            TutorialManager.instance.CheckTutorial(10);
        }
        PlaySound();
    }

    private void OnDisable()
    {
        // Teardown mirrors OnEnable: the UI closes and the parent is asked to delete all drops
        // before the world-map state and music return.
        transform.parent.GetComponent<DetailPopupController>().CloseSearchUi();
        DeleteAllItem();
        GameData.instance.stateData.gameState = GAMESTATE.WORLDMAP;
        GlobalData.bgSound = BGSOUND.WORLDMAP;
        if(mapName == DETAILMAP.MEADOW)
        {
            TutorialManager.instance.CheckTutorial(12);
        }
    }

    void Update()
    {
        // Both polls can fire on the same frame, and each success uses up one number from
        // searchCount even when CreateSearchItem skips the icon because a battle is running.
        if (GameTimer.instance.GetSearchItem())
        {
            CreateSearchItem(searchCount + 1, false);
            searchCount++;
        }

        if (GameTimer.instance.GetTrap())
        {
            CreateSearchItem(searchCount + 1, true);
            searchCount++;
        }

        if (GameData.instance.stateData.isBattle)
        {
            CheckBattleEnd();  //전투중일때는 전투가 끝나는지 적절해서 중단
        }else if (GameTimer.instance.GetMonster())
        {
            CheckBattleStart();  
        }
    }


    void CreateSearchItem(int _itemNum, bool isTrap)
    {
        if (GameData.instance.stateData.isBattle)
        {
            return;
        }

        int _dropSearchNum = -1;
        int _dropPercentCount = 0;
        int _randomnum = Random.Range(0, 100);
        bool _isInstallAble = true;
        bool _isRare = false;

        if (isTrap)
        {
            transform.parent.GetComponent<DetailPopupController>().AddSearchText(XmlManager.instance.GetLocalizingText(1,145));
            transform.parent.GetComponent<DetailPopupController>().CreateTrap(_itemNum);
            GlobalData.effectSound = EFFECTSOUND.TRAPICON;
        }
        else
        {
            // Walks cumulative ranges: with weights 30 and 50, a roll of 45 misses 0-29, moves the
            // start to 30 and hits 30-79, choosing entry 1, while a roll of 85 matches nothing and
            // leaves -1; any range starting at 100 or more is never chosen.
            for (int i = 0; i < dropList.Count; i++)
            {
                if (_randomnum >= _dropPercentCount && _randomnum < _dropPercentCount + dropList[i].dropPercent)
                {
                    _dropSearchNum = i;
                    break;
                }
                _dropPercentCount += dropList[i].dropPercent;
            }

            // A miss shows only the text at key 144 and creates no icon.
            if (_dropSearchNum == -1)
            {
                transform.parent.GetComponent<DetailPopupController>().AddSearchText(XmlManager.instance.GetLocalizingText(1, 144));
                return;
            }
            else
            {
                // Indexes of 1000 or more are treated as hints: they only print the hint text for
                // that index and create no icon.
                if(dropList[_dropSearchNum].itemIndex >= 1000)
                {
                    transform.parent.GetComponent<DetailPopupController>().AddSearchText(XmlManager.instance.GetLocalizingTextHint(dropList[_dropSearchNum].itemIndex));
                    GlobalData.effectSound = EFFECTSOUND.HINTGET;
                    return;
                }

                // When GlobalData.isLive is set, a roll on item 184 ends silently with no text,
                // sound or icon.
                if (GlobalData.isLive && dropList[_dropSearchNum].itemIndex == 184)
                {
                    return;
                }

                // For a rare entry CheckInstallItem decides the outcome: if it returns true the
                // icon is created fixed, with its sprite, and the item's name is shown in red; if
                // false the icon is still created, unfixed, with the hint text for fixItemIndex.
                // Ordinary entries keep _isInstallAble true and always come out fixed.
                if (dropList[_dropSearchNum].fixItemIndex > -1)
                {
                    _isInstallAble = transform.parent.GetComponent<DetailPopupController>().CheckInstallItem(dropList[_dropSearchNum].fixItemIndex);
                    _isRare = true;
                    GlobalData.effectSound = EFFECTSOUND.RAREFIND;
                }
                else
                {
                    GlobalData.effectSound = EFFECTSOUND.ITEMFIND;
                }
                transform.parent.GetComponent<DetailPopupController>().CreateDropItem(_itemNum, _isInstallAble, dropList[_dropSearchNum].itemIndex,_isRare);
                if (_isInstallAble)
                {
                    transform.parent.GetComponent<DetailPopupController>().AddSearchText("<color=#ff0000>["+ Database.instance.items[dropList[_dropSearchNum].itemIndex].itemName + "]</color>" + XmlManager.instance.GetLocalizingText(1, 146));
                    
                }
                else
                {
                    transform.parent.GetComponent<DetailPopupController>().AddSearchText(XmlManager.instance.GetLocalizingTextHint(dropList[_dropSearchNum].fixItemIndex));
                }
            }
        }
    }

    void DeleteAllItem()
    {
        transform.parent.GetComponent<DetailPopupController>().DeleteAllDropItem();
    }

    public void SetBattleDropItem(int _itemIndex)
    {
        // Battle drops skip the table roll: the item index doubles as the icon number, and the
        // icon is always fixed and never rare.
        transform.parent.GetComponent<DetailPopupController>().CreateDropItem(_itemIndex, true ,_itemIndex,false);
        transform.parent.GetComponent<DetailPopupController>().AddSearchText("<color=#ff0000>[" + Database.instance.items[_itemIndex].itemName + "]</color>을 발견했다.");
    }

    void CheckBattleStart()
    {
        int _monsterNum = -1;               //몬스터는 나오지 않게 처리
        int _monsterPercentCount = 0;
        // While the search or bag popup is open, the monster roll is skipped entirely and
        // SetMonsterTime is not called.
        if (GameData.instance.stateData.gamePopup == POPUP.SEARCH || GameData.instance.stateData.gamePopup == POPUP.BAG)
        {
            return;
        }

        int _randomnum = Random.Range(0, 100);
        for (int i = 0; i < monsterList.Count; i++)
        {
            // Same cumulative scheme as the item roll: with percents 20 and 10, rolls 0-19 pick
            // the first monster, 20-29 the second, and 30-99 none.
            if (_randomnum >= _monsterPercentCount && _randomnum < _monsterPercentCount + monsterList[i].monsterPercent)    //몬스터 추첨
            {
                _monsterNum = monsterList[i].monsterNum;
                break;
            }
            _monsterPercentCount += monsterList[i].monsterPercent;
        }

        // Both battle flags are raised together: Update reads stateData.isBattle to switch to
        // CheckBattleEnd, and CheckBattleEnd reads GameTimer.isBattle to know when the fight is
        // over.
        if (_monsterNum > -1)                  
        {
            transform.parent.GetComponent<DetailPopupController>().BattleStart(_monsterNum);        //전투 팝업을 띄우고 전투시작
            GameTimer.instance.isBattle = true;
            GameData.instance.stateData.isBattle = true;
        }
        else
        {
            GameTimer.instance.SetMonsterTime();
        }
    }

    void CheckBattleEnd()                       //전투 끝나는지 체크
    {
        // This class only ever sets GameTimer.isBattle to true, so the check waits each frame for
        // other code to lower it; clearing dropItems after spawning keeps the same drops from
        // being created again at a later battle end.
        if (GameTimer.instance.isBattle)
        {
            return;
        }
        else
        {
            for(int i=0;i< GameData.instance.dropItems.Count; i++)
            {
                SetBattleDropItem(GameData.instance.dropItems[i].itemNum);
            }
            GameData.instance.dropItems.Clear();
            GameData.instance.stateData.isBattle = false;
            PlaySound();
        }
    }

    public void SetDropTable(List<DropTable> _dropTable)
    {
        dropList = new List<DropTable>(_dropTable);
    }

    public void SetMonsterTable(List<MonsterTable> _monsterTable)
    {
        monsterList = new List<MonsterTable>(_monsterTable);
    }

    public void PlaySound()
    {
        // Groups areas onto shared background tracks; a mapName not listed here leaves
        // GlobalData.bgSound unchanged.
        switch (mapName)
        {
            case DETAILMAP.BASECAMP:
            case DETAILMAP.CAMP2:
                GlobalData.bgSound = BGSOUND.BASECAMP;
                break;
            case DETAILMAP.BEACH:
                GlobalData.bgSound = BGSOUND.BEACH;
                break;
            case DETAILMAP.CANYON:
            case DETAILMAP.JUNGLE:
            case DETAILMAP.HATCH:
                GlobalData.bgSound = BGSOUND.CANYON;
                break;
            case DETAILMAP.CAVEIN:
            case DETAILMAP.LAKE:
            case DETAILMAP.CRASHEDPLANE:
                GlobalData.bgSound = BGSOUND.CAVEIN;
                break;
            case DETAILMAP.CAVEINOUT:
                GlobalData.bgSound = BGSOUND.CAVEINOUT;
                break;
            case DETAILMAP.DEEPFOREST:
            case DETAILMAP.EMPTYFOREST:
            case DETAILMAP.SWAMP:
                GlobalData.bgSound = BGSOUND.DEEPFOREST;
                break;
            case DETAILMAP.MACHINE:
                GlobalData.bgSound = BGSOUND.MACHINE;
                break;
            case DETAILMAP.MEADOW:
            case DETAILMAP.FOREST:
            case DETAILMAP.CRATER:
            case DETAILMAP.TEMPLE:
            case DETAILMAP.SHRINE:
                GlobalData.bgSound = BGSOUND.MEADOW;
                break;
            case DETAILMAP.SEASHORE:
            case DETAILMAP.WRECK:
                GlobalData.bgSound = BGSOUND.SEASHORE;
                break;
            case DETAILMAP.TEMPLEOUT:
            case DETAILMAP.STONEPIT:
            case DETAILMAP.BRIDGE:
            case DETAILMAP.CLIFF:
            case DETAILMAP.SNOWMOUNTAIN:
                GlobalData.bgSound = BGSOUND.TEMPLEOUT;
                break;
            case DETAILMAP.VALLEY:
                GlobalData.bgSound = BGSOUND.VALLEY;
                break;
            case DETAILMAP.VOLCANO:
                GlobalData.bgSound = BGSOUND.VOLCANO;
                break;
            case DETAILMAP.WATERFALL:
                GlobalData.bgSound = BGSOUND.WATERFALL;
                break;
        }
    }
}
