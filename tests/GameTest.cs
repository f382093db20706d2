using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a new device: no saved preferences, the example's scenes, and the console
/// (where the ad stand-ins and the scene loads write) kept in log.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid());
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Host.Reset(prefs);
        Scenes.Install();
        Console.SetOut(log);
    }

    public void Dispose() { File.Delete(prefs); }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    protected static void Step() { Host.Step(Scenes.FrameTime); }

    // Boots from the splash scene as the game does, then opens scene.
    protected static void Enter(string scene)
    {
        SceneManager.LoadScene(0);
        Scenes.RunUntil("MenuLoading");
        if (scene != "MenuLoading")
        {
            SceneManager.LoadScene(scene);
            Scenes.RunUntil(scene);
        }
    }

    // Opens MainGame on level and runs until its story has ended and the mission runs.
    protected static LevelManager StartMission(int level)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        Enter("MainGame");
        LevelManager levelManager = Find<LevelManager>("ScriptManager");
        Scenes.RunUntil(() => levelManager.ActiveTimer);
        return levelManager;
    }

    protected int Count(string text)
    {
        return log.ToString().Split(text).Length - 1;
    }
}
