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
        Restart();
        Console.SetOut(log);
    }

    // A new start of the game on the same device: the saved preferences stay.
    protected void Restart()
    {
        Host.Reset(prefs);
        Scenes.Install();
    }

    public void Dispose() { File.Delete(prefs); }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    protected static void Step() { Host.Step(Scenes.FrameTime); }

    protected static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        Scenes.RunUntil(scene);
    }

    // Boots from the splash scene as the game does, then opens scene.
    protected static void Enter(string scene)
    {
        Open("MenuLoading");
        if (scene != "MenuLoading")
            Open(scene);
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

    // A townsperson at at, with one patrol point, a right hand and what NormalPeople looks up.
    protected static NormalPeople Person(Vector3 at, Vector3 patrol, bool canFight, float health)
    {
        GameObject point = Scenes.New("PatrolPoint");
        point.transform.position = patrol;
        GameObject body = Scenes.New("Person");
        body.transform.position = at;
        body.AddComponent<UnityEngine.AI.NavMeshAgent>();
        body.AddComponent<Animation>();
        body.AddComponent<Rigidbody>();
        Scenes.Sphere(body, 0.5f, false);
        GameObject hand = Scenes.New("RightHand", body);
        Scenes.Sphere(hand, 0.2f, true).enabled = false;
        NormalPeople person = body.AddComponent<NormalPeople>();
        person.CanFight = canFight;
        person.NormalMood = true;
        person.Health = health;
        person.PatrolingPoints = new[] { point };
        person.goal = point.transform;
        person.RightHand = hand;
        return person;
    }

    // A trigger tagged tag at at, such as the player's hand or a thrown ball.
    protected static GameObject Blow(string tag, Vector3 at)
    {
        GameObject blow = Scenes.New(tag);
        blow.tag = tag;
        blow.transform.position = at;
        Scenes.Sphere(blow, 0.3f, true);
        return blow;
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.InRange(Vector3.Distance(expected, actual), 0, 0.01f);
    }

    protected int Count(string text)
    {
        return log.ToString().Split(text).Length - 1;
    }
}
