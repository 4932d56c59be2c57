/*
 * Saves game progress and settings as JSON under Application.persistentDataPath and loads them
 * back. LoadNewFile starts the load chain: it reads newsave.json into the static newSaveData and
 * the GlobalData settings. When that file is missing, it reads saveOption.json instead and, if
 * that file flags a save, reads save.json through LoadFile. InitData later resets the inventories
 * and, when GlobalData.isLoadGame is set, copies newSaveData into GameData, the inventories and
 * GameTimer through LoadGameData. SaveNewFile works the other way: it always stores settings, adds
 * play state only while GlobalData.isPlayGame is set, and also runs when the app is paused.
 */
using System.Collections.Generic;
using UnityEngine;

public class FileManager : MonoBehaviour
{
    /// <summary>
    /// InitData uses this UI to refresh the mental, hunger, stamina and life displays after a load.
    /// </summary>
    public GameUiManager gameUiManager;

    /// <summary>
    /// Saving reads these five inventories with GetInvenList and loading restores them with
    /// SetInvenList, so the same five must be wired up for both.
    /// </summary>
    public Inventory bag;
    public Inventory storage1;
    public Inventory storage2;
    public Inventory storage3;
    public Inventory gear;

    /// <summary>
    /// Because this field is static, its contents outlive this component and every FileManager
    /// shares them. It holds the data between the JSON file and the live game. LoadNewFile replaces
    /// the whole object, while LoadFile and SaveNewFile overwrite its fields in place.
    /// </summary>
    public static NewSaveData newSaveData = new NewSaveData();

    /// <summary>
    /// 저장된 데이터 불러오기
    /// </summary>
    public void InitData()
    {
        // Slots are set up before any loaded list is applied, so LoadGameData always writes into
        // prepared inventories; gear has its own initializer.
        bag.InitSlot();
        storage1.InitSlot();
        storage2.InitSlot();
        storage3.InitSlot();
        gear.InitGearSlot();

        // Without isLoadGame the inventories stay freshly initialized and newSaveData is not
        // applied.
        if (GlobalData.isLoadGame)
        {
            // Applies whatever LoadNewFile or LoadFile put into newSaveData. The fields below are
            // then forced, so a loaded game always resumes on the world map with no popup, no
            // battle and no tutorial alert, whatever state was saved.
            LoadGameData();

            GameData.instance.stateData.gameState = GAMESTATE.WORLDMAP;
            GameData.instance.stateData.gamePopup = POPUP.NONE;
            GameData.instance.stateData.isBattle = false;
            GameData.instance.isTutorialAlert = false;
            GlobalData.bgSound = BGSOUND.WORLDMAP;
            // Runs after LoadGameData so the bars show the restored playData values.
            gameUiManager.SetMental();
            gameUiManager.SetHunger();
            gameUiManager.SetStamina();
            gameUiManager.SetLife();
        }
    }

    /// <summary>
    /// Json 파일 저장
    /// </summary>
    public void SaveJsonFile()
    {
        // Builds a snapshot for save.json; unlike SaveNewFile it holds no settings and is written
        // whatever the value of isPlayGame.
        SaveFileData saveFileData = new SaveFileData();

        saveFileData.stateData = GameData.instance.stateData;
        saveFileData.campData = GameData.instance.campData;
        saveFileData.playData = GameData.instance.playData;

        saveFileData.bag = bag.GetInvenList();
        saveFileData.storage1 = storage1.GetInvenList();
        saveFileData.storage2 = storage2.GetInvenList();
        saveFileData.storage3 = storage3.GetInvenList();

        saveFileData.gear = gear.GetInvenList();

        saveFileData.installSlot = new List<SlotData>();
        // Arrays are copied entry by entry into new lists; the length of each list decides how
        // many entries LoadGameData later writes back.
        for (int i = 0; i < GameData.instance.installSlot.Length; i++)
        {
            saveFileData.installSlot.Add(GameData.instance.installSlot[i]);
        }

        saveFileData.gameBuff = new List<GameBuff>();
        // Each buff is rebuilt from its buff and buffTime, so only those two values are stored.
        for (int i = 0; i < GameData.instance.gameBuff.Count; i++)
        {
            saveFileData.gameBuff.Add(new GameBuff(GameData.instance.gameBuff[i].buff, GameData.instance.gameBuff[i].buffTime));
        }

        saveFileData.logData = GameData.instance.logData;

        saveFileData.tutorial = new List<bool>();
        for (int i = 0; i < GameData.instance.tutorial.Length; i++)
        {
            saveFileData.tutorial.Add(GameData.instance.tutorial[i]);
        }

        saveFileData.playTime = GameTimer.instance.playTime;
        saveFileData.endingState = GameData.instance.endingState;

        // json로 변환
        string jsonString = JsonUtility.ToJson(saveFileData);

        // With isGooglePlay set nothing is written; only the log line below runs.
        if (!GlobalData.isGooglePlay)
        {
            // local 파일로 저장
            WriteJsonToExternalResource("save.json", jsonString);
        }
        else
        {
        }

        Debug.Log("jsonString : " + jsonString);
    }

    /// <summary>
    /// 세이브 파일 삭제
    /// </summary>
    public void DeleteSaveFile()
    {
        // Clears the flag and writes it to newsave.json; no file is deleted, and the options and
        // gold stay.
        if (GlobalData.isSaveData)
        {
            newSaveData.isSaveData = GlobalData.isSaveData = false;
            SaveNewFile();
        }
    }

    /// <summary>
    /// Json 파일 불러오기
    /// </summary>
    public void LoadFile()
    {
        string strLoadJson = null;

        // With isGooglePlay set, strLoadJson stays null and the method returns at the not-found
        // check.
        if (!GlobalData.isGooglePlay)
        {
            // local 파일로 부터 읽어들임
            strLoadJson = FileManager.LoadJsonFromFile("save.json", false);
        }
        else
        {
        }

        // Null is the not-found result of LoadJsonAsExternalResource; newSaveData then keeps its
        // previous contents.
        if (strLoadJson == null)
        {
            Debug.Log("LoadFile Not Found!");
            return;
        }

        // 파일을 객체로 바꿈
        SaveFileData myData = JsonUtility.FromJson<SaveFileData>(strLoadJson);

        // 로딩된 데이터를 다시 입력
        newSaveData.stateData = myData.stateData;
        // Fields are copied one by one into the existing newSaveData rather than replacing it, so
        // the language, sound, gold and flag values already loaded by isLoadOption stay in place.
        newSaveData.campData = myData.campData;
        newSaveData.playData = myData.playData;

        newSaveData.bag = myData.bag;
        newSaveData.storage1 = myData.storage1;
        newSaveData.storage2 = myData.storage2;
        newSaveData.storage3 = myData.storage3;

        newSaveData.gear = myData.gear;

        newSaveData.installSlot = myData.installSlot;

        // Buffs are added to the end of the list newSaveData already holds, so entries present
        // before the call stay ahead of the loaded ones.
        for (int i = 0; i < myData.gameBuff.Count; i++)
        {
            newSaveData.gameBuff.Add(new GameBuff(myData.gameBuff[i].buff, myData.gameBuff[i].buffTime));
        }

        newSaveData.logData = myData.logData;

        newSaveData.tutorial = myData.tutorial;

        newSaveData.playTime = myData.playTime;
        newSaveData.endingState = myData.endingState;

        Debug.Log("strLoadJson : " + strLoadJson);
    }

    /// <summary>
    /// JSON 파일 읽어오기
    /// </summary>
    /// <param name="path"></param>
    /// <param name="isResource"></param>
    /// <returns></returns>
    public static string LoadJsonFromFile(string path, bool isResource)
    {
        // Resource 폴더에서 읽어옴
        if (isResource)
        {
            // The Resources path is for JSON bundled with the build; the save files pass false and
            // are read from persistentDataPath.
            return LoadJsonAsResource(path);
        }

        // 외부 폴더에서 읽어옴
        return LoadJsonAsExternalResource(path);
    }

    /// <summary>
    /// Resource 폴더에서 Json 읽어오기
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static string LoadJsonAsResource(string path)
    {
        // Resources.Load takes a path without an extension, so ".json" is removed; Replace removes
        // every occurrence, not only a trailing one.
        string assetPath = path.Replace(".json", string.Empty);
        TextAsset asset = Resources.Load<TextAsset>(assetPath);
        // Resources.Load returns null for a missing asset, so a bad path throws here instead of
        // returning null as the external reader does.
        return asset.text;
    }

    /// <summary>
    /// 외부폴더에서 JSON 읽어오기
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static string LoadJsonAsExternalResource(string path)
    {
        // Paths are relative to persistentDataPath; for example "save.json" becomes
        // persistentDataPath + "/save.json".
        path = Application.persistentDataPath + "/" + path;
        // A missing file returns null, which every caller in this class treats as "no file"; an
        // existing empty file returns an empty string instead.
        if (!System.IO.File.Exists(path))
            return null;

        string strJson = string.Empty;
        using (System.IO.StreamReader sr = new System.IO.StreamReader(path))
        {
            // Lines are joined with no separator, so line breaks are dropped; the JSON that
            // JsonUtility.ToJson produces here is a single line, so it reads back unchanged.
            while (!sr.EndOfStream)
            {
                strJson += sr.ReadLine();
            }
        }
        return strJson;
    }

    /// <summary>
    /// 외부 폴더에 Json 파일 쓰기
    /// </summary>
    /// <param name="path"></param>
    /// <param name="content"></param>
    public static void WriteJsonToExternalResource(string path, string content)
    {
        path = Application.persistentDataPath + "/" + path;
        // File.Create replaces any existing file, so each save overwrites the previous one
        // completely.
        using (System.IO.FileStream fs = System.IO.File.Create(path))
        {
            byte[] bytes = new System.Text.UTF8Encoding(true).GetBytes(content);
            fs.Write(bytes, 0, bytes.Length);
        }
    }

    /// <summary>
    /// 앱이 백그라운드 시 Json 파일 저장
    /// </summary>
    /// <param name="pauseStatus"></param>
    private void OnApplicationPause(bool pauseStatus)
    {
        // pauseStatus is true when the app goes into the background, so the game is saved then;
        // resuming writes nothing.
        if (pauseStatus)
        {
            SaveNewFile();
        }
    }

    /// <summary>
    /// 설정 불러오기
    /// </summary>
    /// <returns></returns>
    public bool isLoadOption()
    {
        // LoadNewFile reads the settings file here only when newsave.json is missing. Returning
        // false when saveOption.json is also absent makes the caller apply default settings.
        string strLoadJson = null;

        // local 파일로 부터 읽어들임
        strLoadJson = FileManager.LoadJsonFromFile("saveOption.json", false);

        if (strLoadJson == null)
        {
            Debug.Log("LoadFile Not Found!");
            return false;
        }

        // 파일을 객체로 바꿈
        SaveOptionData myData = JsonUtility.FromJson<SaveOptionData>(strLoadJson);

        // 로딩된 데이터를 다시 입력
        newSaveData.language = GlobalData.language = myData.language;
        // The file's isSound value maps to GlobalData.isMusic.
        newSaveData.isSound = GlobalData.isMusic = myData.isSound;
        newSaveData.isEffect = GlobalData.isEffect = myData.isEffect;
        newSaveData.gold = GlobalData.gold = myData.gold;
        newSaveData.isSaveData = GlobalData.isSaveData = myData.isSaveData;

        return true;
    }

    /// <summary>
    /// NewSaveData 저장
    /// </summary>
    public void SaveNewFile()
    {
        // Settings are copied from GlobalData on every call, so newsave.json always holds the
        // current language, sound, gold and save flag, even outside play.
        newSaveData.language = GlobalData.language;
        newSaveData.isSound = GlobalData.isMusic;
        newSaveData.isEffect = GlobalData.isEffect;
        newSaveData.gold = GlobalData.gold;
        newSaveData.isSaveData = GlobalData.isSaveData;

        // Outside play, the game-state fields keep whatever newSaveData last held, so a game
        // loaded or saved earlier is written back unchanged.
        if (GlobalData.isPlayGame)
        {
            newSaveData.stateData = GameData.instance.stateData;
            newSaveData.campData = GameData.instance.campData;
            newSaveData.playData = GameData.instance.playData;

            newSaveData.bag = bag.GetInvenList();
            newSaveData.storage1 = storage1.GetInvenList();
            newSaveData.storage2 = storage2.GetInvenList();
            newSaveData.storage3 = storage3.GetInvenList();

            newSaveData.gear = gear.GetInvenList();

            newSaveData.installSlot = new List<SlotData>();
            for (int i = 0; i < GameData.instance.installSlot.Length; i++)
            {
                newSaveData.installSlot.Add(GameData.instance.installSlot[i]);
            }

            newSaveData.gameBuff = new List<GameBuff>();
            for (int i = 0; i < GameData.instance.gameBuff.Count; i++)
            {
                newSaveData.gameBuff.Add(new GameBuff(GameData.instance.gameBuff[i].buff, GameData.instance.gameBuff[i].buffTime));
            }

            newSaveData.logData = GameData.instance.logData;

            newSaveData.tutorial = new List<bool>();
            for (int i = 0; i < GameData.instance.tutorial.Length; i++)
            {
                newSaveData.tutorial.Add(GameData.instance.tutorial[i]);
            }

            newSaveData.playTime = GameTimer.instance.playTime;
            newSaveData.endingState = GameData.instance.endingState;

            // Writing play state marks a save as present, both in the file and in GlobalData.
            newSaveData.isSaveData = GlobalData.isSaveData = true;


        }

        // json로 변환
        string jsonString = JsonUtility.ToJson(newSaveData);

        // local 파일로 저장
        WriteJsonToExternalResource("newsave.json", jsonString);

        Debug.Log("jsonString : " + jsonString);
    }

    /// <summary>
    /// NewSaveData 불러오기
    /// </summary>
    public void LoadNewFile()
    {
        // This must run before InitData so that newSaveData already holds the data InitData
        // applies.
        string strLoadJson = null;

        // local 파일로 부터 읽어들임
        strLoadJson = FileManager.LoadJsonFromFile("newsave.json", false);

        if (strLoadJson == null)
        {
            // Neither file exists, so default settings are set.
            if (!isLoadOption())
            {
                // Example: a Japanese system gets LANGUAGE_JAPANESE; any language not listed here,
                // including SystemLanguage.Chinese, falls back to English.
                switch (Application.systemLanguage)
                {
                    // 한국어
                    case SystemLanguage.Korean:
                        {
                            GlobalData.language = LANGUAGE.LANGUAGE_KOREAN;
                            break;
                        }
                    // 일본어
                    case SystemLanguage.Japanese:
                        {
                            GlobalData.language = LANGUAGE.LANGUAGE_JAPANESE;
                            break;
                        }
                    // 중국어 간체
                    case SystemLanguage.ChineseSimplified:
                        {
                            GlobalData.language = LANGUAGE.LANGUAGE_CHINESESIMPLIFIED;
                            break;
                        }
                    // 중국어 번체
                    case SystemLanguage.ChineseTraditional:
                        {
                            GlobalData.language = LANGUAGE.LANGUAGE_CHINESETRADITIONAL;
                            break;
                        }
                    default:
                        {
                            GlobalData.language = LANGUAGE.LANGUAGE_ENGLISH;
                            break;
                        }
                }

                GlobalData.isMusic = true;
                GlobalData.isEffect = true;
                if (GlobalData.isLive)
                {
                    GlobalData.gold = 3000;
                }
                else
                {
                    GlobalData.gold = 0;
                }

                // Defaults are set only in GlobalData; newSaveData takes them at the next
                // SaveNewFile.
                GlobalData.isSaveData = false;
            }
            else
            {
                // The settings came from saveOption.json; the game itself is read from save.json
                // only when that file flagged a save.
                if (GlobalData.isSaveData)
                {
                    LoadFile();
                }
            }

            return;
        }

        // 파일을 객체로 바꿈
        newSaveData = JsonUtility.FromJson<NewSaveData>(strLoadJson);

        // 로딩된 데이터를 다시 입력
        GlobalData.language = newSaveData.language;
        // newSaveData has just been replaced wholesale from the file, game state included; only
        // the settings are pushed to GlobalData here.
        GlobalData.isMusic = newSaveData.isSound;
        GlobalData.isEffect = newSaveData.isEffect;
        GlobalData.gold = newSaveData.gold;

        // The game state stays in newSaveData until InitData runs LoadGameData.
        GlobalData.isSaveData = newSaveData.isSaveData;

        Debug.Log("strLoadJson : " + strLoadJson);
    }

    /// <summary>
    /// GameData에 저장된 정보 불러오기
    /// </summary>
    public void LoadGameData()
    {
        // Copies the loaded data into the live game; it is called from InitData after the slots
        // are initialized.
        GameData.instance.stateData = newSaveData.stateData;
        GameData.instance.campData = newSaveData.campData;
        GameData.instance.playData = newSaveData.playData;

        bag.SetInvenList(newSaveData.bag);
        storage1.SetInvenList(newSaveData.storage1);
        storage2.SetInvenList(newSaveData.storage2);
        storage3.SetInvenList(newSaveData.storage3);

        gear.SetInvenList(newSaveData.gear);

        // Writes into GameData's existing arrays by index, so the saved installSlot and tutorial
        // counts must not exceed those array lengths or an IndexOutOfRangeException is thrown;
        // shorter lists leave the remaining entries untouched.
        for (int i = 0; i < newSaveData.installSlot.Count; i++)
        {
            GameData.instance.installSlot[i] = newSaveData.installSlot[i];
        }

        // Loaded buffs are added to GameData.instance.gameBuff without clearing it first.
        for (int i = 0; i < newSaveData.gameBuff.Count; i++)
        {
            GameData.instance.gameBuff.Add(new GameBuff(newSaveData.gameBuff[i].buff, newSaveData.gameBuff[i].buffTime));
        }

        GameData.instance.logData = newSaveData.logData;

        for (int i = 0; i < newSaveData.tutorial.Count; i++)
        {
            GameData.instance.tutorial[i] = newSaveData.tutorial[i];
        }

        // Restores the clock; GameTimer works out the day, hour and minute from playTime on its
        // next tick.
        GameTimer.instance.playTime = newSaveData.playTime;
        GameData.instance.endingState = newSaveData.endingState;
    }
}
