/*
 * Holds the run's state in one scene singleton made of plain serializable records: game state,
 * camp levels, player stats, install slots, battle drops, upgrade and crafting recipes, buffs,
 * logs and tutorial flags. Awake fills in defaults and only then calls FileManager.InitData and
 * MoveProcess.SetLoadMap. Other scripts read and change these fields directly through
 * GameData.instance, for example SearchProcess turning dropItems into icons after a battle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class StateData
{
    public GAMESTATE gameState;
    public DETAILMAP playerLocal;
    public POPUP gamePopup;
    public WEATHER weather;
    public float temperature;
    public bool isBattle;
    public int ufoTime;
}

[System.Serializable]
public class CampData
{
    public int badLevel;
    public int ovenLevel;
    public int hobbyLevel;
    public int sewingLevel;
    public int worktableLevel;
    public int storageLevel;
}

[System.Serializable]
public class PlayData
{
    public int mental;
    public int hunger;
    public int stamina;
    public int life;

    public int attack;
    public float atkSpeed;
    public int defence;
    public int move;
    public float search;

    public bool isSleep;
}


[System.Serializable     ]
public class BattleDropItem
{
    public int itemNum;

    public BattleDropItem(int _itemNum)
    {
        this.itemNum = _itemNum;
    }
}

[System.Serializable]
public class SlotData
{
    public int slotNumber;
    public int itemIndex;
    public int itemCount;
    public Item item;

    public SlotData(int _slotNumber,int _itemIndex, int _itemCount, Item _item) {
        this.slotNumber = _slotNumber;
        this.itemIndex = _itemIndex;
        this.itemCount = _itemCount;
        this.item = _item;
    }
}

[System.Serializable]
public class MaterialItem
{
    public int itemIndex;
    public int itemCount;

    public MaterialItem(int _itemIndex, int _itemCount)
    {
        this.itemIndex = _itemIndex;
        this.itemCount = _itemCount;
    }
}

[System.Serializable]
public class UpgradeLevel
{
    public POPUP popupIndex;
    public int upgradeLevel;
    public List<MaterialItem> itemList;

    public UpgradeLevel(POPUP _popupIndex, int _upgradeLevel, List<MaterialItem> _itemList)
    {
        this.popupIndex = _popupIndex;
        this.upgradeLevel = _upgradeLevel;
        // The material list is copied into a new list, so the caller can reuse or change its own
        // list without altering this level's requirements.
        this.itemList = new List<MaterialItem>(_itemList);
    }
}

[System.Serializable]
public class MakeItem
{
    public POPUP popupIndex;
    public int openLevel;
    public int makeItem;
    public List<MaterialItem> itemList;

    public MakeItem(POPUP _popupIndex, int _openLevel, int _makeItem, List<MaterialItem> _itemList)
    {
        this.popupIndex = _popupIndex;
        this.openLevel = _openLevel;
        this.makeItem = _makeItem;
        this.itemList = new List<MaterialItem>(_itemList);
    }
}

[System.Serializable]
public class GameBuff
{
    //버프, 디버프
    public ABILITY buff;
    //버프 지속 기간
    public int buffTime;

    public GameBuff(ABILITY _buff, int _buffTime)
    {
        this.buff = _buff;
        this.buffTime = _buffTime;
    }
}

[System.Serializable]
public class LogData
{
    public int hobby1;
    public int hobby2;
}

public class GameData : MonoBehaviour
{
    #region 싱글톤
    public static GameData instance;
    #endregion

    public FileManager fileManager;
    public MoveProcess moveProcess;

    //상태 저장
    public StateData stateData;

    //캠프 저장
    public CampData campData;

    //플레이어 데이터 저장
    public PlayData playData;

    //캠프 설치 기구 저장
    public SlotData[] installSlot;
    
    //드랍 아이템
    public List<BattleDropItem> dropItems;

    //업그레이드 레벨
    public List<UpgradeLevel> upgradeLevel;

    //제작 레벨
    public List<MakeItem> makeItem;

    //지난 상태 저장(버프, 디버프 등)
    public List<GameBuff> gameBuff;

    //로그 저장
    public LogData logData;

    //튜토리얼 저장
    public bool[] tutorial;
    public bool isTutorialAlert;

    // 엔딩여부
    public int endingState;

    private void Awake()
    {
        // instance is set first so that the calls at the end of this Awake and any later script
        // can reach this object through GameData.instance.
        instance = this;
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // 캠프 설치 기구 초기화
        installSlot = new SlotData[60];
        // Sixty empty slots are created, each with itemIndex -1, count 0 and a fresh Item, so
        // every slot exists before saved data is loaded.
        for (int i = 0; i < installSlot.Length; i++)
        {
            installSlot[i] = new SlotData(0, -1, 0, new Item());
        }

        //튜토리얼 초기화
        tutorial = new bool[13];

        // 월드맵 초기화
        GlobalData.bgSound = BGSOUND.WORLDMAP;
        stateData.gameState = GAMESTATE.WORLDMAP;
        stateData.weather = WEATHER.SUNNY;

        // 저장된 정보 불러오기
        fileManager.InitData();
        // Order matters here: defaults first, then FileManager.InitData, then the map, so nothing
        // set earlier in Awake runs after the load.
        moveProcess.SetLoadMap();

        GlobalData.isOstPlay = false;
        GlobalData.isPlayGame = true;
    }

    /// <summary>
    /// 아이템 정보 초기화
    /// </summary>
    public void InitItemAbility()
    {
        // 아이템 정보 초기화
        playData.attack = 0 + 10;
        // Together with attack set to 10 above, this leaves the base values attack 10 and attack
        // speed 2, with defence, move and search at zero.
        playData.atkSpeed = 0f + 2f;
        playData.defence = 0;
        playData.move = 0;
        playData.search = 0f;
    }

    public void SetGameState(int state)
    {
        // The int is cast without a range check, so a value outside GAMESTATE's named members is
        // stored as is.
        stateData.gameState = (GAMESTATE)state;
    }

    public bool CheckBuff(ABILITY _ability)
    {
        // Scans gameBuff in order and reports true on the first entry whose buff matches; an empty
        // list gives false.
        bool returnbool = false;

        for (int i = 0; i < gameBuff.Count; i++)
        {
            if(gameBuff[i].buff == _ability)
            {
                returnbool = true;
                break;
            }
        }

        return returnbool;
    }

    public void RemoveBuff(ABILITY _ability)
    {
        // Only the first matching entry is removed, so if the same ability was added twice, one
        // copy stays and CheckBuff still reports it.
        for (int i = 0; i < gameBuff.Count; i++)
        {
            if (gameBuff[i].buff == _ability)
            {
                gameBuff.RemoveAt(i);
                break;
            }
        }
    }
}
