using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Format of the game-progress save file. The options are kept separately in SaveOptionData.
/// </summary>
[System.Serializable]
public class SaveFileData                       //파일
{
    public StateData stateData;         //게임상황
    public CampData campData;         //캠프상황
    public PlayData playData;         //플레이어상황
    public List<SlotData> bag;          //가방아이템
    public List<SlotData> storage1;        //창고1
    public List<SlotData> storage2;        //창고2
    public List<SlotData> storage3;        //창고3
    public List<SlotData> gear;          //장비창
    public List<SlotData> installSlot;   //설치창
    public List<GameBuff> gameBuff;         //게임버프
    public LogData logData;     //로그
    public List<bool> tutorial;
    public bool isTutorialAlert;
    public long playTime;
    public int endingState;
}

[System.Serializable]
public class SaveOptionData                     //옵션저장
{
    public LANGUAGE language;
    public bool isSound;
    public bool isEffect;
    public int gold;
    public bool isSaveData;
}

/// <summary>
/// Holds the options and the progress in one record. Every reference field starts non-null, so a
/// fresh instance can be serialized without any null checks.
/// </summary>
[System.Serializable]
public class NewSaveData
{   
    public LANGUAGE language;
    public bool isSound;
    public bool isEffect;
    public int gold;
    public bool isSaveData;

    public bool isTutorialAlert;
    public long playTime;
    public int endingState;
    public StateData stateData = new StateData();         //게임상황
    public CampData campData = new CampData();         //캠프상황
    public PlayData playData = new PlayData();         //플레이어상황
    public List<SlotData> bag = new List<SlotData>();          //가방아이템
    public List<SlotData> storage1 = new List<SlotData>();        //창고1
    public List<SlotData> storage2 = new List<SlotData>();        //창고2
    public List<SlotData> storage3 = new List<SlotData>();        //창고3
    public List<SlotData> gear = new List<SlotData>();          //장비창
    public List<SlotData> installSlot = new List<SlotData>();   //설치창
    public List<GameBuff> gameBuff = new List<GameBuff>();         //게임버프
    public LogData logData = new LogData();     //로그

    /// <summary>
    /// The flags are read by index, for example tutorial[10], so this list must already hold enough
    /// entries before it is read.
    /// </summary>
    public List<bool> tutorial = new List<bool>();
}
