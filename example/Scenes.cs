/*
 * Builds each scene of the game as it loads and steps the game clock for the example. Install
 * gives Host the seven scene names in build order and hooks Build onto sceneLoaded. Every load,
 * which happens at the end of a frame, then calls Build, and Build creates that scene's objects
 * and wires their fields. RunUntil and Run advance Host in fixed 0.02-second frames. Install must
 * come after Host.Reset, since Reset empties both the scene list and the sceneLoaded handlers.
 * New, Add and Sphere are the small builders that the scene methods share.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Unity's part: the build's scenes, and on each scene load the objects that scene holds, with the
/// names, tags, components and links that the scripts look up. Clips and art are blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// With timeScale 1 each frame adds 0.02 to Time.time, so the 60-second default of RunUntil
    /// allows roughly 3000 frames.
    /// </summary>
    public const float FrameTime = 0.02f;

    public static void Install()
    {
        // The order fixes the build indices: Program's LoadScene(0) opens MenuLoading, and a load
        // by name looks up its index in this list.
        Host.SetScenes("MenuLoading", "Menu", "SelectLevel", "Loading", "MainGame", "LevelComplete", "LevelFailed");
        // Build runs after the old scene's root objects that were not kept have been destroyed, so
        // a scene holds only the kept objects plus what Build makes.
        SceneManager.sceneLoaded += Build;
    }

    // Runs frames until done holds; fails after seconds of frames.
    public static void RunUntil(Func<bool> done, float seconds = 60)
    {
        // done is checked before each frame, so nothing runs if it already holds; t counts
        // simulated seconds, not wall time.
        for (float t = 0; !done(); t += FrameTime)
        {
            // The test is strictly greater, so with the default the throw comes once t passes 60,
            // after about 3000 frames, and it names the scene the game is stuck in.
            if (t > seconds)
                throw new TimeoutException("still in " + SceneManager.GetActiveScene().name);
            Host.Step(FrameTime);
        }
    }

    // Runs frames until the scene has loaded and its objects have started.
    public static void RunUntil(string scene)
    {
        RunUntil(() => SceneManager.GetActiveScene().name == scene);
        // Build runs at the end of a frame, before any Start of the new objects; this extra frame
        // gives them Start, Update and the first steps of their coroutines.
        Host.Step(FrameTime);
    }

    /// <summary>
    /// Runs about seconds / 0.02 frames, for example 50 for one second; rounding in the float sum
    /// can add one more.
    /// </summary>
    public static void Run(float seconds) { for (float t = 0; t < seconds; t += FrameTime) Host.Step(FrameTime); }

    public static GameObject New(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // The parent setter keeps the world position, so the new object stays at the world origin.
        // Under the Player at z -50, for example, its localPosition becomes (0, 0, 50).
        if (parent != null)
            go.transform.parent = parent.transform;
        // SetActive wakes only what the object holds now; with false, behaviours added later also
        // get no Awake until the object or its parent is activated.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// T's Awake runs inside AddComponent when the object is active in the hierarchy; under an
    /// inactive parent such as PopUp it waits until that parent is activated.
    /// </summary>
    public static T Add<T>(string name, GameObject parent = null) where T : Component, new() { return New(name, parent).AddComponent<T>(); }

    public static SphereCollider Sphere(GameObject go, float radius, bool isTrigger)
    {
        SphereCollider sphere = go.AddComponent<SphereCollider>();
        sphere.radius = radius;
        sphere.isTrigger = isTrigger;
        return sphere;
    }

    static void Build(Scene scene)
    {
        Console.WriteLine("Scene " + scene.buildIndex + ": " + scene.name);
        switch (scene.name)
        {
            case "MenuLoading": MenuLoading(); break;
            case "Menu":
                Add<MainMenuManager>("MainMenuManager");
                Add<CrossPromotion>("CrossPromotion");
                Add<AdsInAppManager>("AdsInAppManager");
                Add<RatingManager>("RatingManager");
                break;
            case "SelectLevel": Add<SelectLevelManager>("SelectLevelManager"); break;
            case "Loading": Add<LoadingManager>("LoadingManager"); break;
            case "MainGame": MainGame(); break;
            // Both objects come from Add, so the NextButton object is a separate root, not a child
            // of the manager's object.
            case "LevelComplete": Add<LevelCompleteManager>("LevelCompleteManager").NextButton = Add<Button>("NextButton"); break;
            case "LevelFailed": Add<LevelFailedManager>("LevelFailedManager"); break;
        }
    }

    // The managers come last on their objects: a copy that a singleton destroys in Awake takes
    // its children with it.
    static void MenuLoading()
    {
        Add<GlobalGameObject>("GlobalGameObject");
        Add<MenuLoading>("MenuLoading");

        GameObject music = New("MusicManager");
        music.AddComponent<AudioSource>();
        // MusicManager's Awake runs inside AddComponent, before songs is assigned; the two clips
        // are in place by its Start on the next frame.
        music.AddComponent<MusicManager>().songs = new[] { new AudioClip { name = "Background" }, new AudioClip { name = "Stopwatch" } };

        GameObject sound = New("SoundManager");
        sound.AddComponent<AudioSource>();
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        // Likewise these clips are set only after SoundManager's Awake has run.
        soundManager.ButtonSound = new AudioClip { name = "Button" };
        soundManager.BiteSound = new AudioClip { name = "Bite" };

        GameObject canvas = New("PopupCanvas");
        // The panel starts inactive, and its children with it, so GameObject.Find reaches none of
        // them until the panel is activated.
        GameObject panel = New("PopUp", canvas, false);
        Text heading = Add<Text>("Heading", panel), message = Add<Text>("Message", panel);
        Image ok = Add<Image>("OK", panel), quitYes = Add<Image>("QuitYes", panel), quitNo = Add<Image>("QuitNo", panel);
        Image rateYes = Add<Image>("RateYes", panel), rateLater = Add<Image>("RateLater", panel), rateNever = Add<Image>("RateNever", panel);
        // The manager is added after the panel and buttons exist; its Awake has already run before
        // the fields below are filled in.
        PopUpManager popUp = canvas.AddComponent<PopUpManager>();
        popUp.popUpCanvas = panel;
        popUp.popUpHeadingText = heading;
        popUp.popUpMessageText = message;
        popUp.okButton = ok;
        popUp.appQuitYesButton = quitYes;
        popUp.appQuitNoButton = quitNo;
        popUp.rateYesButton = rateYes;
        popUp.rateLaterButton = rateLater;
        popUp.rateNeverButton = rateNever;
    }

    // Ten levels at the origin, each with its SpawnPoint and its goal 20 ahead: GlowPoint with the
    // item swap, or EndPoint in levels 2, 6 and 10. The player waits 50 behind.
    static void MainGame()
    {
        GameObject player = New("Player");
        player.tag = "Player";
        // The player starts 50 behind the origin, where each level's SpawnPoint sits.
        player.transform.position = new Vector3(0, 0, -50);
        Sphere(player, 0.5f, false);
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animation>();
        player.AddComponent<CollisionDetector>();
        // The four items are children of the player, so they move with it; every TriggerObject
        // below gets these same four objects.
        GameObject[] carried = { New("HandBowl", player), New("HandDFood", player), New("HandBasket", player), New("HandBook", player) };

        GameObject dialogBox = New("DialogBox");
        GameObject[] levels = new GameObject[10];
        for (int n = 1; n <= 10; n++)
        {
            // Each level starts inactive, so the behaviours on its goal get no Awake until the
            // level is activated; level n is stored in levels[n - 1].
            GameObject level = levels[n - 1] = New("Level" + n, null, false);
            New("SpawnPoint", level);
            bool end = n == 2 || n == 6 || n == 10;
            GameObject goal = New(end ? "EndPoint" : "GlowPoint", level);
            goal.transform.localPosition = new Vector3(0, 0, 20);
            Sphere(goal, 2, true);
            if (end)
                goal.AddComponent<GlowPoint1>();
            else
            {
                TriggerObject hands = goal.AddComponent<TriggerObject>();
                hands.HandBowl = carried[0];
                hands.HandDFood = carried[1];
                hands.HandBasket = carried[2];
                hands.HandBook = carried[3];
                GlowPoint glowPoint = goal.AddComponent<GlowPoint>();
                // The item objects start inactive and the Dog starts active, all inside the level,
                // so none of them can be found by name while the level is inactive.
                glowPoint.Food = New("Food", level, false);
                glowPoint.DogFood = New("DogFood", level, false);
                glowPoint.Basket = New("Basket", level, false);
                glowPoint.DFood2 = New("DFood2", level, false);
                glowPoint.Book = New("Book", level, false);
                glowPoint.Dog = New("Dog", level);
                glowPoint.Dog.AddComponent<Animation>();
            }
            // There is one per level under the shared DialogBox, each inactive, so its typing
            // starts only once it is activated.
            GameObject typewriter = New("Typewriter (" + n + ")", dialogBox, false);
            // The Text comes first and holds the whole story, which Typewriter's Start reads and
            // then clears.
            typewriter.AddComponent<Text>().text = "Mission " + n + ": reach the goal in time.";
            typewriter.AddComponent<Typewriter>();
        }

        // Program and Typewriter find this object by the name ScriptManager.
        GameObject scriptManager = New("ScriptManager");
        LevelManager levelManager = scriptManager.AddComponent<LevelManager>();
        levelManager.Level = levels;
        levelManager.Player = player.transform;
        levelManager.DialogBox = dialogBox;
        levelManager.Arrow = Add<LookAtTargetController>("Arrow").gameObject;
        // It starts inactive; Program treats GameObject.Find("PauseButton") becoming non-null as
        // the end of the story.
        levelManager.PauseButton = New("PauseButton", null, false);
        levelManager.PausePanel = New("PausePanel", null, false);
        levelManager.TimerText = Add<Text>("TimerText");
        levelManager.TimeContainer = New("TimeContainer");
        scriptManager.AddComponent<PlayerController>().PlayerBody = player.transform;
        Add<AdsInAppManager>("AdsInAppManager");
    }
}
