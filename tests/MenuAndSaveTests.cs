/*
 * Plays the menu, save files and play-scene system screens through end to end. It covers first-run
 * defaults, where title settings come from, quitting, a new game over a save, continuing, options,
 * tutorials, death, the ending, saving on exit or pause, music rules and FileManager round trips.
 * Save files are written as JSON into GameTest's temporary folder before the title loads them.
 * Saved reads newsave.json back the same way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuAndSaveTests : GameTest
{
    void Write(string file, object data) { File.WriteAllText(Path.Combine(saveDir, file), JsonUtility.ToJson(data)); }
    NewSaveData Saved() { return JsonUtility.FromJson<NewSaveData>(File.ReadAllText(Path.Combine(saveDir, "newsave.json"))); }
    static bool Active(string name) { return Find(name).activeInHierarchy; }
    static Transform Child(string name, int i) { return Find(name).transform.GetChild(i); }
    static string TextAt(string name, int i) { return Child(name, i).GetComponent<Text>().text; }
    /// <summary>
    /// Steps at most 600 frames, so a scene that never comes fails the assertion instead of looping
    /// forever.
    /// </summary>
    static void WaitFor(string scene)
    {
        for (int i = 0; i < 600 && SceneManager.activeScene != scene; i++) Engine.Frame();
        Assert.Equal(scene, SceneManager.activeScene);
    }
    static void Enter(string map) { Run("tap Tap_" + map, "click MoveSearchAlert ClickSearch"); }
    /// <summary>
    /// Closing the option popup saves the settings, as the options test shows through newsave.json.
    /// </summary>
    static void Options(params string[] clicks)
    {
        Run("open Option");
        Run(clicks.Select(c => "click Option " + c).ToArray());
        Run("close Option");
    }

    [Fact] // J1
    public void TitleOnFirstRunTakesDefaultsPlaysMenuMusicAndHidesContinue()
    {
        // With no save files, the title takes English, both sounds on and 3000 gold. The menu
        // stays hidden until a key is pressed, and Continue is hidden.
        Title();
        Assert.Contains("sound: MENU", Printed());
        Assert.Equal((LANGUAGE.LANGUAGE_ENGLISH, true, true, 3000, false),
            (GlobalData.language, GlobalData.isMusic, GlobalData.isEffect, GlobalData.gold, GlobalData.isSaveData));
        Assert.False(Active("Menu"));
        Run("press any", "wait 0.1");
        Assert.True(Active("Menu"));
        Assert.False(Active("Title"));
        Assert.False(Active("BtnContinue"));
    }

    [Fact] // LoadNewFile: newsave.json first, else saveOption.json, else defaults from the system language
    public void TitleSettingsComeFromNewsaveElseSaveOptionElseSystemLanguage()
    {
        Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
        // With isLive off, the default gold is 0 instead of the 3000 seen on the first run.
        GlobalData.isLive = false;
        Title();
        Assert.Equal((LANGUAGE.LANGUAGE_KOREAN, 0), (GlobalData.language, GlobalData.gold));

        // saveOption.json with sound off turns music off, so the title plays no MENU sound.
        Write("saveOption.json", new SaveOptionData { language = LANGUAGE.LANGUAGE_JAPANESE, isSound = false, isEffect = true, gold = 700 });
        Printed();
        Title();
        Assert.Equal((LANGUAGE.LANGUAGE_JAPANESE, false, 700), (GlobalData.language, GlobalData.isMusic, GlobalData.gold));
        Assert.DoesNotContain("sound: MENU", Printed());

        // newsave.json wins over saveOption.json. Its isSaveData shows Continue.
        Write("newsave.json", new NewSaveData { language = LANGUAGE.LANGUAGE_CHINESETRADITIONAL, isSound = true, isEffect = false, gold = 42, isSaveData = true });
        Title();
        Run("press any", "wait 0.1");
        Assert.Equal((LANGUAGE.LANGUAGE_CHINESETRADITIONAL, false, 42), (GlobalData.language, GlobalData.isEffect, GlobalData.gold));
        Assert.Contains("sound: MENU", Printed());
        Assert.True(Active("BtnContinue"));
    }

    [Fact] // J2
    public void EscapeOnTitleOrMenuAsksToQuitAndExitGameEndsTheProgram()
    {
        // Escape opens the exit question over the title and again over the menu. Only ExitGame
        // sets quitRequested.
        Title();
        Run("press Escape");
        Assert.True(Active("ExitAlert"));
        Assert.True(Active("Title"));
        Assert.Equal("Are you sure you want to quit the game?", TextAt("ExitAlert", 3));
        Run("close ExitAlert", "press any", "press Escape");
        Assert.True(Active("Menu"));
        Assert.True(Active("ExitAlert"));
        Assert.False(Engine.quitRequested);
        Run("click Menu ExitGame");
        Assert.True(Engine.quitRequested);
    }

    [Fact] // J3
    public void NewGameOverASaveAsksFirstThenStartsFreshAtTheBaseCamp()
    {
        // A saved game at the beach with life 20 makes ClickStart ask first and stay in MenuScene.
        // PlayGame then runs intro, loading and play, and the new game starts at the base camp
        // with life 100.
        Write("newsave.json", new NewSaveData { language = LANGUAGE.LANGUAGE_ENGLISH, isSound = true, isSaveData = true,
            stateData = new StateData { playerLocal = DETAILMAP.BEACH }, playData = new PlayData { life = 20 } });
        Title();
        Run("press any", "wait 0.1", "click Menu ClickStart");
        Assert.True(Active("ContinueAlert"));
        Assert.Equal("The stored game data is initialized.\nWould you like to continue.", TextAt("ContinueAlert", 3));
        Assert.Equal("MenuScene", SceneManager.activeScene);
        Run("click Menu PlayGame");
        Assert.Equal("IntroScene", SceneManager.activeScene);
        WaitFor("LoadingScene");
        Assert.Contains("sound: INTRO", Printed());
        WaitFor("PlayScene");
        Run("wait 0.1");
        Assert.Equal(DETAILMAP.BASECAMP, Game.stateData.playerLocal);
        Assert.Equal(100, Game.playData.life);
        Assert.True(Active("TutorialAlert"));
    }

    [Fact] // J4
    public void ContinueRestoresInventoriesBuffsTutorialsAndPlayTime()
    {
        NewGame();
        // The main-menu exit saves the game. After Continue, items, the buff, the tutorial flag
        // and play time come back, with the ticks spent while loading allowed.
        Bag.AddItem(2, 4);
        Get<Inventory>("Inven/Storage1").AddItem(3, 2);
        Game.gameBuff.Add(new GameBuff(ABILITY.BUFFFRESH, 90));
        Game.tutorial[5] = true;
        GameTimer.instance.playTime = 1500;
        Run("press Escape", "click ExitAlert ClickMainMenu", "wait 0.5", "press any", "wait 0.1");
        Assert.True(Active("BtnContinue"));
        Run("click Menu ClickContinu");
        Assert.Equal("LoadingScene", SceneManager.activeScene);
        WaitFor("PlayScene");
        Assert.Equal(4, Bag.GetItemCount(2));
        Assert.Equal(2, Get<Inventory>("Inven/Storage1").GetItemCount(3));
        Assert.True(Game.CheckBuff(ABILITY.BUFFFRESH));
        Assert.True(Game.tutorial[5]);
        Assert.InRange(GameTimer.instance.playTime, 1500, 1510);
    }

    [Fact] // J25
    public void OptionsToggleSoundOpenUrlsSwitchLanguageAndSaveOnClose()
    {
        NewGame();
        // Turning both sounds off swaps which of children 7/8 and 11/12 show. The three link
        // buttons each print a url line.
        Run("open Option");
        Assert.Equal("English", Child("Option", 6).GetChild(0).GetComponent<Text>().text);
        Run("click Option ClickMusic false", "click Option ClickSoundEffect false",
            "click Option ClickMoreGame", "click Option ClickFaceBook", "click Option ClickPolicy");
        Assert.False(GlobalData.isMusic || GlobalData.isEffect);
        Assert.True(Child("Option", 8).gameObject.activeSelf && Child("Option", 12).gameObject.activeSelf);
        Assert.False(Child("Option", 7).gameObject.activeSelf || Child("Option", 11).gameObject.activeSelf);
        string printed = Printed();
        Assert.Contains("url: http://play.google.com/store/apps/dev?id=0000000000000000000", printed);
        Assert.Contains("url: https://www.facebook.com/examplestudio", printed);
        Assert.Contains("url: http://examplestudio.example/customer/privacy.asp", printed);
        // Language 0 is Korean. Closing the option popup writes the language and both sound flags
        // to newsave.json, and reopening shows the Korean name and child 17.
        Run("open Language", "click Language ClickLanguage 0", "close Language", "close Option");
        Assert.True(Child("Language", 4).gameObject.activeSelf);
        Assert.False(Child("Language", 3).gameObject.activeSelf);
        NewSaveData saved = Saved();
        Assert.Equal((LANGUAGE.LANGUAGE_KOREAN, false, false), (saved.language, saved.isSound, saved.isEffect));
        Run("open Option");
        Assert.Equal("한글", Child("Option", 6).GetChild(0).GetComponent<Text>().text);
        Assert.True(Child("Option", 17).gameObject.activeSelf);
    }

    [Fact] // J26
    public void TutorialShowsOncePerStepAndHoldsTheClockUntilChecked()
    {
        NewGame();
        // The first base camp visit shows its tutorial and sets isPush. That holds playTime still
        // through 2 seconds until the check.
        Enter("BASECAMP");
        Assert.True(Active("TutorialAlert"));
        Assert.True(GameTimer.instance.isPush);
        long time = GameTimer.instance.playTime;
        Run("wait 2");
        Assert.Equal(time, GameTimer.instance.playTime);
        Run("click TutorialAlert ClickCheck", "wait 2");
        Assert.False(GameTimer.instance.isPush);
        Assert.True(GameTimer.instance.playTime > time);
        // Once checked, re-entering the base camp shows no tutorial.
        Run("close BASECAMP", "click TutorialAlert ClickCheck");
        Enter("BASECAMP");
        Assert.True(Active("BASECAMP"));
        Assert.False(Active("TutorialAlert"));
    }

    [Fact] // J27
    public void DeathShowsTheAlertReviveResetsAtCampAndGivingUpReturnsToMenu()
    {
        NewGame();
        Game.tutorial[1] = true;
        Game.stateData.playerLocal = DETAILMAP.MEADOW;
        Bag.AddItem(1, 5);
        // Life 0 brings the death alert on the next frame and holds the clock.
        Game.playData.life = 0;
        Run("wait 0.1");
        Assert.True(Active("DieAlert"));
        Assert.Equal("You died", TextAt("DieAlert", 2));
        long time = GameTimer.instance.playTime;
        Run("wait 1");
        Assert.Equal(time, GameTimer.instance.playTime);
        // Reviving returns to the base camp with hunger, stamina and life at 50 and an emptied
        // bag.
        Run("click DieAlert ResetPlayer");
        Assert.False(Active("DieAlert"));
        Assert.True(Active("BASECAMP"));
        Assert.Equal(DETAILMAP.BASECAMP, Game.stateData.playerLocal);
        Assert.Equal((50, 50, 50), (Game.playData.hunger, Game.playData.stamina, Game.playData.life));
        Assert.Equal(0, Bag.GetItemCount(1));
        // After a pause saves the game, giving up on death returns to the title. It clears
        // isSaveData, so Continue stays hidden.
        Run("pause"); // a saved game
        Game.playData.life = 0;
        Run("wait 0.1", "click DieAlert GotoMainMenu", "wait 0.1");
        Assert.Equal("MenuScene", SceneManager.activeScene);
        Assert.True(Active("Title"));
        Assert.False(Saved().isSaveData);
        Run("press any", "wait 0.1");
        Assert.False(Active("BtnContinue"));
    }

    [Fact] // J28
    public void TheBeaconInstalledAtTheBeachSavesShowsTheEndingAndReturnsToMenu()
    {
        NewGame();
        Game.tutorial[1] = Game.tutorial[10] = true;
        Game.stateData.playerLocal = DETAILMAP.BEACH;
        Bag.AddItem(166, 1);
        // Dropping item 166 on the install slot at the beach sets ending 2, shows the ending,
        // saves it and plays its music. After the return to the menu, a pause raises nothing and
        // keeps the saved ending.
        Enter("BEACH");
        Run("open BagPopup", "drag Bag/Slot1.1 InstallL", "wait 0.1");
        Assert.Equal(2, Game.endingState);
        Assert.True(Active("AlertManager/Ending"));
        Assert.Equal(2, Saved().endingState);
        Assert.Contains("sound: ENDING", Printed());
        WaitFor("MenuScene");
        Run("pause");
        Assert.DoesNotContain("exception", Printed());
        Assert.Equal(2, Saved().endingState);
    }

    [Fact] // J29
    public void ExitAlertAndAppPauseSaveTheGame()
    {
        NewGame();
        Game.playData.life = 77;
        // A pause saves life 77. Escape in play asks to save, and ClickMainMenu saves life 66
        // before going to the menu.
        Run("pause");
        Assert.Equal(77, Saved().playData.life);
        Assert.True(Saved().isSaveData);
        Game.playData.life = 66;
        Run("press Escape");
        Assert.True(Active("ExitAlert"));
        Assert.Equal("Save and go to the menu?", TextAt("ExitAlert", 3));
        Run("click ExitAlert ClickMainMenu");
        Assert.Equal(66, Saved().playData.life);
        Assert.Equal("MenuScene", SceneManager.activeScene);
    }

    [Fact] // J30
    public void MusicAndEffectsPlayOnlyWhileTheirOptionIsOn()
    {
        NewGame();
        // With both sounds off, entering the base camp prints no sound. Music on brings the area
        // music, and effects on bring the popup sound.
        Options("ClickMusic false", "ClickSoundEffect false");
        Printed();
        Enter("BASECAMP");
        Run("wait 0.5");
        Assert.DoesNotContain("sound:", Printed());
        Options("ClickMusic true");
        Run("wait 0.1");
        Assert.Contains("sound: BASECAMP", Printed());
        Options("ClickSoundEffect true");
        Assert.Contains("sound: POPUP", Printed());
    }

    [Fact] // SoundManager: area music asked for during the hobby's OST waits for its end
    public void AreaMusicRequestedDuringTheOstFollowsIt()
    {
        NewGame();
        Enter("BASECAMP");
        // Area music asked for while the hobby OST plays is not printed after 1 second, but it is
        // after 2.5 more.
        Run("click TutorialAlert ClickCheck", "open Hobby", "click Hobby PlayOst", "wait 0.1");
        Assert.Contains("sound: OST", Printed());
        Run("close Hobby", "close BASECAMP", "wait 1");
        Assert.DoesNotContain("sound: WORLDMAP", Printed());
        Run("wait 2.5");
        Assert.Contains("sound: WORLDMAP", Printed());
    }

    [Fact] // FileManager: SaveNewFile then LoadNewFile gives back the record, LoadGameData the game on a neutral screen
    public void SaveThenLoadGivesBackTheStateOnANeutralScreen()
    {
        NewGame();
        FileManager files = Get<FileManager>("Systems");
        GlobalData.gold = 1234;
        Get<Inventory>("Inven/Storage3").AddItem(7, 3);
        Game.campData.badLevel = 2;
        Game.logData.hobby1 = 7;
        Game.installSlot[5] = new SlotData(2, 20, 1, new Item());
        Game.stateData.gameState = GAMESTATE.BATTLE;
        Game.stateData.isBattle = true;
        Game.stateData.gamePopup = POPUP.BAG;
        // The JSON of the record is compared before and after saving and loading. Gold is restored
        // from it too.
        files.SaveNewFile();
        string saved = JsonUtility.ToJson(FileManager.newSaveData);
        FileManager.newSaveData = new NewSaveData();
        GlobalData.gold = 0;
        files.LoadNewFile();
        Assert.Equal(saved, JsonUtility.ToJson(FileManager.newSaveData));
        Assert.Equal(1234, GlobalData.gold);
        // Loading into the play scene restores storage, camp, log and install slot. It resets
        // battle state, popup and isBattle to world map, none and false.
        GlobalData.isLoadGame = true;
        SceneManager.Switch("PlayScene");
        Run("wait 0.1");
        Assert.Equal(3, Get<Inventory>("Inven/Storage3").GetItemCount(7));
        Assert.Equal((2, 7, 20), (Game.campData.badLevel, Game.logData.hobby1, Game.installSlot[5].itemIndex));
        Assert.Equal((GAMESTATE.WORLDMAP, POPUP.NONE, false), (Game.stateData.gameState, Game.stateData.gamePopup, Game.stateData.isBattle));
    }

    [Fact] // issue 5, slip 2: legacy saveOption.json + save.json fill install slots and tutorial flags
    public void LegacySaveFilesLoadInstallSlotsAndTutorialFlags()
    {
        Write("saveOption.json", new SaveOptionData { language = LANGUAGE.LANGUAGE_ENGLISH, isSound = true, isEffect = true, gold = 500, isSaveData = true });
        // The legacy save.json carries 60 install slots, with item 20 in slot 5, and 13 tutorial
        // flags. The title merges them with saveOption.json into newSaveData.
        Write("save.json", new SaveFileData { stateData = new StateData(), campData = new CampData(), playData = new PlayData { life = 40 },
            installSlot = Enumerable.Range(0, 60).Select(i => new SlotData(i % 2 + 1, i == 5 ? 20 : -1, i == 5 ? 1 : 0, new Item())).ToList(),
            gameBuff = new List<GameBuff>(), logData = new LogData(), tutorial = Enumerable.Repeat(true, 13).ToList() });
        Title();
        Run("press any", "wait 0.1");
        Assert.Contains("sound: MENU", Printed());
        Assert.True(Active("BtnContinue"));
        Assert.Equal(60, FileManager.newSaveData.installSlot.Count);
        Assert.Equal(20, FileManager.newSaveData.installSlot[5].itemIndex);
        Assert.Equal(Enumerable.Repeat(true, 13), FileManager.newSaveData.tutorial);
        Assert.Equal(40, FileManager.newSaveData.playData.life);
    }
}
