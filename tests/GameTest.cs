// Shared set-up of the tests: a fresh engine and fresh game statics, a temporary save folder, the start's
// scenes, and what the frames print captured. Tests drive the game with the start's own commands.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected readonly string saveDir = Directory.CreateTempSubdirectory("game").FullName;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", saveDir);
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Console.SetOut(output);
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        foreach (FieldInfo f in typeof(GlobalData).GetFields(BindingFlags.Static | BindingFlags.Public))
            f.SetValue(null, f.Name == "isLive" ? (object)true : Activator.CreateInstance(f.FieldType));
        FileManager.newSaveData = new NewSaveData();
        LoadingSceneManager.nextScene = null;
        foreach (FieldInfo f in typeof(IAPManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            f.SetValue(null, null);
        Scenes.Register();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Engine.Reset();
        Directory.Delete(saveDir, true);
    }

    /// <summary>What the frames printed since the last call (sounds, logs, urls, ads, exceptions).</summary>
    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected static void Run(params string[] commands)
    {
        foreach (string c in commands) Program.Execute(c);
    }

    protected static GameObject Find(string name) { return Program.Find(name); }
    protected static T Get<T>(string name) { return Program.Find(name).GetComponent<T>(); }
    protected static string TextOf(string name) { return Get<UnityEngine.UI.Text>(name).text; }

    /// <summary>The title screen, with its settings loaded.</summary>
    protected static void Title()
    {
        SceneManager.Switch("MenuScene");
        Run("wait 0.5");
    }

    /// <summary>A new game, from the title through the intro and the loading scene, with the first tutorial closed.</summary>
    protected void NewGame()
    {
        Title();
        Run("press any", "click Menu ClickStart", "wait 2", "wait 2", "click TutorialAlert ClickCheck");
        Assert.Equal("PlayScene", SceneManager.activeScene);
        Printed();
    }

    protected static Inventory Bag { get { return Get<Inventory>("Inven/Bag"); } }
    protected static GameData Game { get { return GameData.instance; } }
}
