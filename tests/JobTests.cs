/*
 * Drives each game job through the real scenes and scripts, one Fact per job, all built on the
 * GameTest base. A test either boots from MenuLoading and opens scenes, or starts a mission with
 * StartMission and then moves the player, adds townspeople, blows, cameras or enemies near the
 * origin. It checks results through PlayerPrefs, scene names, component state and counts of lines
 * written to the console log. Tests that need saved preferences to survive call Restart, which
 * keeps the same prefs file.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of the game, through the scripts as the scenes join them.
/// </summary>
public class JobTests : GameTest
{
    /// <summary>
    /// A point far from every object these tests place near the origin. Moving a blow, wall or
    /// ground here takes it out of all their triggers.
    /// </summary>
    static readonly Vector3 Far = new Vector3(100, 0, 100);

    /// <summary>
    /// A new device must get level 1 unlocked, levels 2 to 10 locked and level 10's time set. A
    /// value saved before Restart must survive a second boot, so the first-run defaults must not
    /// overwrite it. The three managers must also outlive a trip to Menu and back.
    /// </summary>
    [Fact]
    public void FirstRunSettingsAndPersistentManagers()
    {
        // The first boot writes the defaults asserted below.
        Enter("MenuLoading");
        Assert.Equal(0, PlayerPrefs.GetInt("Level1Locked"));
        for (int level = 2; level <= 10; level++)
            Assert.Equal(1, PlayerPrefs.GetInt("Level" + level + "Locked"));
        Assert.Equal(150f, PlayerPrefs.GetFloat("Level10Time"));
        Assert.True(PlayerPrefs.HasKey("Level10MaxCompletedTime"));

        // Saved and then rebooted. Reading 0 afterwards shows the second boot left the prefs
        // alone.
        PlayerPrefs.SetInt("Level2Locked", 0);
        PlayerPrefs.Save();
        Restart();
        Enter("MenuLoading");
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Locked"));

        MusicManager music = Find<MusicManager>("MusicManager");
        SoundManager sound = Find<SoundManager>("SoundManager");
        PopUpManager popUp = Find<PopUpManager>("PopupCanvas");
        // Assert.Same after the round trip shows each manager is the object that existed before,
        // not a copy loaded again with the scene.
        Open("Menu");
        Open("MenuLoading");
        Assert.Same(music, Find<MusicManager>("MusicManager"));
        Assert.Same(sound, Find<SoundManager>("SoundManager"));
        Assert.Same(popUp, Find<PopUpManager>("PopupCanvas"));
    }

    /// <summary>
    /// Scene index 0 is the splash. Time.timeScale is set to 0 after the first frame, and the
    /// splash must still reach MenuLoading within 9.5 s. Menu must then follow within one more
    /// second.
    /// </summary>
    [Fact]
    public void Splash()
    {
        SceneManager.LoadScene(0);
        Step();
        Time.timeScale = 0;
        Scenes.Run(9.5f);
        Assert.Equal("MenuLoading", Scene);
        Scenes.RunUntil(() => Scene == "Menu", 1);
    }

    /// <summary>
    /// Entering Menu must undo what the test set before it: the paused music source is enabled
    /// again and Time.timeScale goes back to 1.
    /// </summary>
    [Fact]
    public void MainMenu()
    {
        Enter("MenuLoading");
        AudioSource music = Find<AudioSource>("MusicManager");
        Find<MusicManager>("MusicManager").pauseMusic();
        Time.timeScale = 0;
        Open("Menu");
        Assert.True(music.enabled);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, Count("icon shown"));

        // Escape on the menu opens the quit popup and writes exactly one interstitial line.
        Host.Press(KeyCode.Escape);
        Step();
        Assert.True(Find<PopUpManager>("PopupCanvas").appQuitYesButton.gameObject.activeInHierarchy);
        Assert.Equal(1, Count("interstitial shown"));

        MainMenuManager menu = Find<MainMenuManager>("MainMenuManager");
        menu.PrivacyPolicyButtonPressed();
        menu.MoreGameButtonPressed();
        menu.RateUsButtonPressed();
        // The three counts are whole numbers of zero or more, so their product is 1 only when each
        // link was opened exactly once.
        Assert.Equal(1, Count("privacy policy opened") * Count("more apps opened") * Count("rate us opened"));

        // Play must play the button clip, write the icon-hidden line once and then move on to
        // SelectLevel.
        menu.PlayButtonPressed();
        Assert.Same(Find<SoundManager>("SoundManager").ButtonSound, Find<AudioSource>("SoundManager").clip);
        Assert.Equal(1, Count("icon hidden"));
        Scenes.RunUntil("SelectLevel");
    }

    [Fact]
    public void LevelSelect()
    {
        // Level 2 is still locked on a new device. Pressing it keeps SelectLevel open for 5 s and
        // shows the Alert popup with only its OK button.
        Enter("SelectLevel");
        SelectLevelManager select = Find<SelectLevelManager>("SelectLevelManager");
        select.LevelButtonPressed(2);
        Scenes.Run(5);
        Assert.Equal("SelectLevel", Scene);
        Assert.True(Find<PopUpManager>("PopupCanvas").okButton.gameObject.activeInHierarchy);
        Assert.Equal("Alert", Find<PopUpManager>("PopupCanvas").popUpHeadingText.text);

        // Level 1 is open, so pressing it stores it as CurrentLevel before Loading starts.
        select.LevelButtonPressed(1);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        Scenes.RunUntil("Loading");
    }

    [Fact]
    public void Loading()
    {
        // Loading reads CurrentLevel, so it is set before entering. The console gets one line
        // naming the loaded scene with its index, here 4, and the extra second shows MainGame is
        // not loaded twice.
        PlayerPrefs.SetInt("CurrentLevel", 1);
        Enter("Loading");
        Scenes.RunUntil("MainGame");
        Scenes.Run(1);
        Assert.Equal(1, Count("Scene 4: MainGame"));
    }

    [Fact]
    public void MissionStartAndStory()
    {
        // Level 3 maps to Level[2], because Level is indexed from zero. Its typewriter story runs
        // first, and the timer is still off one second in.
        PlayerPrefs.SetInt("CurrentLevel", 3);
        Enter("MainGame");
        LevelManager levelManager = Find<LevelManager>("ScriptManager");
        Assert.True(levelManager.Level[2].activeSelf);
        Assert.True(GameObject.Find("Typewriter (3)").activeSelf);
        Scenes.Run(1);
        Assert.False(levelManager.ActiveTimer);

        // Once the timer starts, the story text is final. The player is then at that level's
        // SpawnPoint, the dialog is hidden, the pause button is shown and the arrow aims at the
        // level's GlowPoint.
        Scenes.RunUntil(() => levelManager.ActiveTimer);
        Assert.Equal("Mission 3: reach the goal in time.", levelManager.DialogBox.transform.Find("Typewriter (3)").GetComponent<Text>().text);
        Assert.Equal(levelManager.Level[2].transform.Find("SpawnPoint").position, levelManager.Player.position);
        Assert.False(levelManager.DialogBox.activeSelf);
        Assert.True(levelManager.PauseButton.activeSelf);
        Assert.Same(levelManager.Level[2].transform.Find("GlowPoint"), levelManager.Arrow.GetComponent<LookAtTargetController>().Target);
    }

    [Fact]
    public void MissionTimer()
    {
        // One frame into mission 1, the timer text must read 1:39.
        LevelManager levelManager = StartMission(1);
        Step();
        Assert.Equal("1:39", levelManager.TimerText.text);
        Assert.True(levelManager.TimeContainer.activeSelf);
        // 125.72 s is shown as 2:5, that is 2 minutes and 5 seconds. The 0.72 is dropped and the
        // seconds are not padded to two digits.
        levelManager.MissionTime = 125.72f;
        Step();
        Assert.Equal("2:5", levelManager.TimerText.text);

        // 1.1 s minus 0.06 s leaves 1.04 s, shown as 0:1. No interstitial is written while the
        // mission runs, and exactly one is written when time runs out and LevelFailed opens.
        levelManager.MissionTime = 1.1f;
        Scenes.Run(0.06f);
        Assert.Equal("0:1", levelManager.TimerText.text);
        Assert.Equal(0, Count("interstitial shown"));
        Scenes.RunUntil("LevelFailed");
        Assert.Equal(1, Count("interstitial shown"));
    }

    [Fact]
    public void PauseMenu()
    {
        LevelManager levelManager = StartMission(1);
        // Escape pauses with Time.timeScale 0, so MissionTime must stay exactly the same through
        // one second of frames.
        Host.Press(KeyCode.Escape);
        Step();
        Assert.True(levelManager.PausePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        float left = levelManager.MissionTime;
        Scenes.Run(1);
        Assert.Equal(left, levelManager.MissionTime);

        // Resuming restores timeScale and hides the panel, and it also leaves the music at volume
        // 0.1.
        levelManager.ResumeButtonPressed();
        Assert.Equal(1, Time.timeScale);
        Assert.False(levelManager.PausePanel.activeSelf);
        Assert.Equal(0.1f, Find<AudioSource>("MusicManager").volume);

        // Replay reloads MainGame. The LevelManager found afterwards must be a new object, and its
        // story must again end within 10 s.
        levelManager.PauseButtonPressed();
        levelManager.ReplayButtonPressed();
        Step();
        LevelManager replayed = Find<LevelManager>("ScriptManager");
        Assert.NotSame(levelManager, replayed);
        Scenes.RunUntil(() => replayed.ActiveTimer, 10);

        replayed.MainMenuButtonPressed();
        Step();
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void ReachingTheGoal()
    {
        // Only 1.5 s are left, yet walking onto the level 4 goal must lead to LevelComplete, not
        // LevelFailed. The carried dog food swaps for the placed food, the dog plays Eating and
        // the time left is stored in Level4CompleteTime to one decimal place.
        LevelManager levelManager = StartMission(4);
        GlowPoint goal = levelManager.Level[3].transform.Find("GlowPoint").GetComponent<GlowPoint>();
        levelManager.MissionTime = 1.5f;
        levelManager.Player.position = goal.transform.position;
        Step();
        Assert.False(goal.GetComponent<TriggerObject>().HandDFood.activeSelf);
        Assert.True(goal.DogFood.activeSelf);
        Assert.True(goal.Dog.GetComponent<Animation>().IsPlaying("Eating"));
        Assert.Equal(levelManager.MissionTime, PlayerPrefs.GetFloat("Level4CompleteTime"), 1);
        Scenes.RunUntil("LevelComplete");
        Assert.Equal(1, Count("interstitial shown"));
    }

    [Fact]
    public void LevelCompleteScreen()
    {
        // Entering MenuLoading first gives LevelComplete its persistent managers. CurrentLevel and
        // the two times are then set by hand.
        Enter("MenuLoading");
        PlayerPrefs.SetInt("CurrentLevel", 1);
        PlayerPrefs.SetFloat("Level1CompleteTime", 42);
        PlayerPrefs.SetFloat("Level1MaxCompletedTime", 30);
        Open("LevelComplete");
        // 42 is larger than the stored 30, so it replaces it. Finishing level 1 also unlocks level
        // 2 and enables Next.
        Assert.Equal(42, PlayerPrefs.GetFloat("Level1MaxCompletedTime"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Locked"));
        LevelCompleteManager complete = Find<LevelCompleteManager>("LevelCompleteManager");
        Assert.True(complete.NextButton.interactable);

        // Next moves CurrentLevel from 1 to 2 before loading.
        complete.NextButtonPressed();
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Scenes.RunUntil("Loading");
    }

    [Fact]
    public void GettingCaught()
    {
        // A CCTV with a trigger sphere of radius 3 at the origin overlaps the player's start, so
        // the mission fails. The three extra seconds show LevelFailed is loaded only once.
        StartMission(1);
        GameObject camera = Scenes.New("CCTV");
        Scenes.Sphere(camera, 3, true);
        camera.AddComponent<CCTV>();
        Scenes.RunUntil("LevelFailed");
        Scenes.Run(3);
        Assert.Equal(1, Count("Scene 6: LevelFailed"));
        Assert.True(Count("interstitial shown") > 0);

        // Second case on a fresh start: a solid body tagged Teacher placed 0.8 in front of the
        // origin also fails the mission.
        Restart();
        StartMission(1);
        GameObject teacher = Scenes.New("Teacher");
        teacher.tag = "Teacher";
        teacher.transform.position = new Vector3(0, 0, 0.8f);
        Scenes.Sphere(teacher, 0.5f, false);
        Scenes.RunUntil("LevelFailed");
    }

    [Fact]
    public void LevelFailedScreen()
    {
        // The music is switched to the other song and turned down first. Opening LevelFailed must
        // bring back song 0 at volume 1.
        Enter("MenuLoading");
        MusicManager music = Find<MusicManager>("MusicManager");
        music.changeMusic();
        music.GetComponent<AudioSource>().volume = 0.1f;
        Open("LevelFailed");
        Assert.Equal(1f, music.GetComponent<AudioSource>().volume);
        Assert.Equal(0, music.currentSong);
        Assert.Same(music.songs[0], music.GetComponent<AudioSource>().clip);

        LevelFailedManager failed = Find<LevelFailedManager>("LevelFailedManager");
        failed.MoreGamesButtonPressed();
        Assert.Same(Find<SoundManager>("SoundManager").ButtonSound, Find<AudioSource>("SoundManager").clip);
        failed.MainMenuButtonPressed();
        Scenes.RunUntil("MenuLoading");

        // CurrentLevel is set so that Replay has a level to load through Loading.
        Open("LevelFailed");
        PlayerPrefs.SetInt("CurrentLevel", 1);
        Find<LevelFailedManager>("LevelFailedManager").ReplayButtonPressed();
        Scenes.RunUntil("Loading");
    }

    [Fact]
    public void PlayerMovement()
    {
        // The movement test sets the input axes directly instead of reading real input. Each Step
        // is one frame.
        StartMission(1);
        PlayerController player = Find<PlayerController>("ScriptManager");
        Transform body = player.PlayerBody;
        Animation animation = body.GetComponent<Animation>();
        player.AxisY = 1;
        Step();
        AssertNear(new Vector3(0, 0, 1.2f), body.position);
        Assert.True(animation.IsPlaying("Walk_Forward"));
        // From 1.2 back to 0.4 is 0.8 backward in one frame, played as Walk_Backward.
        player.AxisY = -1;
        Step();
        AssertNear(new Vector3(0, 0, 0.4f), body.position);
        Assert.True(animation.IsPlaying("Walk_Backward"));
        player.AxisY = 0;
        // AxisX 1 turns the body in one frame to yaw 358.8, which is 1.2 degrees below 360.
        player.AxisX = 1;
        Step();
        Assert.Equal(358.8f, body.eulerAngles.y, 2);
        player.AxisX = 0;
        Step();
        Assert.True(animation.IsPlaying("Idle"));

        // A solid sphere tagged ground at the origin must make IsGrounded true within 0.04 s.
        // Moving it to Far must clear IsGrounded after one frame.
        GameObject ground = Scenes.New("Ground");
        ground.tag = "ground";
        Scenes.Sphere(ground, 1, false);
        Scenes.Run(0.04f);
        Assert.True(player.IsGrounded);
        ground.transform.position = Far;
        Step();
        Assert.False(player.IsGrounded);
    }

    [Fact]
    public void GoalArrow()
    {
        // With smooth left at its default, the arrow must turn to face the target at x 10 within 2
        // s. With smooth off it must snap in one frame.
        GameObject target = Scenes.New("Target");
        target.transform.position = new Vector3(10, 0, 0);
        LookAtTargetController arrow = Scenes.Add<LookAtTargetController>("Arrow");
        arrow.Target = target.transform;
        Scenes.Run(2);
        AssertNear(new Vector3(1, 0, 0), arrow.transform.forward);

        arrow.smooth = false;
        target.transform.position = new Vector3(0, 0, -10);
        Step();
        AssertNear(new Vector3(0, 0, -1), arrow.transform.forward);
    }

    [Fact]
    public void FollowCameras()
    {
        // CameraScript clamps height to the range 1 to 8 and holds distance within 2 to 10. A
        // camera starting at height 30 is pulled down to 8 in one frame, then settles just inside
        // the 10 limit.
        GameObject target = Scenes.New("Target");
        CameraScript camera = Scenes.Add<CameraScript>("Camera");
        camera.Target = target.transform;
        camera.MinDistance = 2;
        camera.MaxDistance = 10;
        camera.CameraMinimumHeight = 1;
        camera.CameraMaximumHeight = 8;
        camera.transform.position = new Vector3(0, 30, -30);
        Step();
        Assert.Equal(8, camera.transform.position.y);
        Scenes.Run(10);
        Assert.InRange(Vector3.Distance(target.transform.position, camera.transform.position), 9.9f, 10);
        // Below the minimum height, 0.5 is raised to 1.
        camera.transform.position = new Vector3(0, 0.5f, -5);
        Step();
        Assert.Equal(1, camera.transform.position.y);
        // Starting 1 away from the target, which is under MinDistance 2, the camera is pushed back
        // to between 2 and 2.1 within a second.
        target.transform.position = new Vector3(0, 3, 0);
        camera.transform.position = new Vector3(0, 3, -1);
        Scenes.Run(1);
        Assert.InRange(Vector3.Distance(target.transform.position, camera.transform.position), 2, 2.1f);

        CarFollowCamera follow = Scenes.Add<CarFollowCamera>("FollowCamera");
        follow.target = target.transform;
        // With damping 100, the follow camera is expected to settle in one frame. The target faces
        // +x at (5,0,5), so the camera sits 10 behind it and 5 up at (-5,5,5). It looks along
        // (10,-5,0), which normalizes by 11.18 to (0.894,-0.447,0).
        follow.rotationDamping = follow.heightDamping = 100;
        target.transform.position = new Vector3(5, 0, 5);
        target.transform.rotation = Quaternion.Euler(0, 90, 0);
        Step();
        AssertNear(new Vector3(-5, 5, 5), follow.transform.position);
        AssertNear(new Vector3(0.894f, -0.447f, 0), follow.transform.forward);
    }

    [Fact]
    public void CameraShakes()
    {
        CameraShake shake = Scenes.Add<CameraShake>("Camera");
        shake.camTransform = shake.transform;
        // The camera runs 1.1 s before its rest position is read.
        Scenes.Run(1.1f);
        Vector3 rest = shake.transform.position;
        // A shake moves the camera off its rest position, clears Shake by itself within 2 s and
        // puts the camera back.
        shake.Shake = true;
        Step();
        Assert.NotEqual(rest, shake.transform.position);
        Scenes.RunUntil(() => !shake.Shake, 2);
        AssertNear(rest, shake.transform.position);
        // A second shake is still on after 0.5 s and off by 1.5 s.
        shake.Shake = true;
        Scenes.Run(0.5f);
        Assert.True(shake.Shake);
        Scenes.Run(1);
        Assert.False(shake.Shake);
        AssertNear(rest, shake.transform.position);
    }

    [Fact]
    public void HidingWhatBlocksTheView()
    {
        // A trigger of radius 5 carries the occluder hider, and only objects tagged Ignore are
        // handled. The wall waits at Far for 4.1 s before it enters.
        GameObject view = Scenes.New("View");
        Scenes.Sphere(view, 5, true);
        view.AddComponent<collision>();
        GameObject wall = Scenes.New("Wall");
        wall.tag = "Ignore";
        wall.transform.position = Far;
        Renderer renderer = wall.AddComponent<Renderer>();
        Scenes.Sphere(wall, 1, false);
        Scenes.Run(4.1f);
        // Entering the trigger hides the wall's renderer, and leaving shows it again.
        wall.transform.position = Vector3.zero;
        Step();
        Assert.False(renderer.enabled);
        wall.transform.position = Far;
        Step();
        Assert.True(renderer.enabled);
    }

    [Fact]
    public void Townspeople()
    {
        // The walker patrols toward x 5 and must have moved past x 1 within half a second while
        // still in its normal mood.
        StartMission(1);
        NormalPeople walker = Person(new Vector3(0, 0, 6), new Vector3(5, 0, 6), false, 1.8f);
        NormalPeople fighter = Person(new Vector3(0, 0, 1), new Vector3(0, 0, 1), true, 1.8f);
        Scenes.Run(0.5f);
        Assert.True(walker.NormalMood);
        Assert.True(walker.transform.position.x > 1);
        // Put at z -1.5, the walker must leave its normal mood and run within 0.1 s.
        walker.transform.position = new Vector3(0, 0, -1.5f);
        Scenes.Run(0.1f);
        Assert.False(walker.NormalMood);
        Assert.True(walker.GetComponent<Animation>().IsPlaying("Run"));

        // A hand blow takes the fighter from 1.8 to 0.9. The fist then goes to Far so it cannot
        // land again.
        GameObject fist = Blow("hand", fighter.transform.position);
        Step();
        Assert.Equal(0.9f, fighter.Health, 3);
        fist.transform.position = Far;
        // A fighter that was hit must start a punch within a second, using either Punch1 or
        // Punch2.
        Scenes.RunUntil(() => fighter.isAttacking, 1);
        Animation animation = fighter.GetComponent<Animation>();
        Assert.True(animation.IsPlaying("Punch1") || animation.IsPlaying("Punch2"));
        // The right-hand collider is off when the punch starts, on 0.4 s later and off again after
        // another 0.3 s. That is the window in which the punch can land.
        Collider hand = fighter.RightHand.GetComponent<Collider>();
        Assert.False(hand.enabled);
        Scenes.Run(0.4f);
        Assert.True(hand.enabled);
        Scenes.Run(0.3f);
        Assert.False(hand.enabled);

        // A second blow takes 0.9 to 0, so the fighter dies and plays Death. Unity's == null is
        // true once the object has been destroyed, which must happen within 3.1 s.
        fist.transform.position = fighter.transform.position;
        Step();
        Assert.False(fighter.IsAlive);
        Assert.True(animation.IsPlaying("Death"));
        Scenes.Run(3.1f);
        Assert.True(fighter == null);
    }

    [Fact]
    public void FruitThrowingEnemy()
    {
        StartMission(1);
        // The Fruits template stays at the origin. Only its clones are thrown.
        GameObject fruits = Scenes.New("Fruits");
        fruits.AddComponent<Rigidbody>();
        fruits.AddComponent<PaperBall>();
        GameObject enemy = Scenes.New("Enemy");
        enemy.transform.position = new Vector3(0, 0, 10);
        enemy.AddComponent<Animation>();
        Scenes.Sphere(enemy, 0.5f, false);
        EnemyThrow thrower = enemy.AddComponent<EnemyThrow>();
        thrower.Fruits = fruits;
        thrower.shootPoint = Scenes.New("ShootPoint", enemy);
        thrower.shootPoint.transform.localPosition = Vector3.zero;
        // The enemy at z 10 must turn to face -z, toward the player, in one frame.
        Step();
        AssertNear(new Vector3(0, 0, -1), enemy.transform.forward);

        // Instantiate names copies with "(Clone)". A throw must come within 17 s, and one frame
        // later the copy has moved from the shoot point at z 10 to 9.7.
        Scenes.RunUntil(() => GameObject.Find("Fruits(Clone)") != null, 17);
        GameObject thrown = GameObject.Find("Fruits(Clone)");
        Step();
        AssertNear(new Vector3(0, 0, 9.7f), thrown.transform.position);
        // The thrown fruit is destroyed within 8 s.
        Scenes.Run(8);
        Assert.True(thrown == null);

        GameObject ball = Blow("ball", Far);
        // The ball goes in and back out each time, so every throw is a new trigger entry. Five
        // entries give HitCount 5, and the enemy is destroyed within 3.1 s.
        for (int hit = 0; hit < 5; hit++)
        {
            ball.transform.position = enemy.transform.position;
            Step();
            ball.transform.position = Far;
            Step();
        }
        Assert.Equal(5, thrower.HitCount);
        Scenes.Run(3.1f);
        Assert.True(enemy == null);
    }

    [Fact]
    public void Level3Reveal()
    {
        // Level objects stay hidden while the player object is active and are shown once it is
        // inactive.
        Level3ObjOff reveal = Scenes.Add<Level3ObjOff>("Level3");
        reveal.LevelObjects = Scenes.New("LevelObjects");
        reveal.Player = Scenes.New("Player");
        Step();
        Assert.False(reveal.LevelObjects.activeSelf);
        reveal.Player.SetActive(false);
        Step();
        Assert.True(reveal.LevelObjects.activeSelf);
    }

    [Fact]
    public void Music()
    {
        Enter("MenuLoading");
        MusicManager music = Find<MusicManager>("MusicManager");
        AudioSource source = music.GetComponent<AudioSource>();
        Assert.True(source.isPlaying);
        Assert.Same(music.songs[0], source.clip);
        music.pauseMusic();
        Assert.False(source.isPlaying);
        // After resume the source is stopped by hand. With currentSong set to 1, one frame must
        // restart playback with songs[1].
        music.resumeMusic();
        source.Stop();
        music.currentSong = 1;
        Step();
        Assert.True(source.isPlaying);
        Assert.Same(music.songs[1], source.clip);

        // Starting from song 1, changeMusic goes to songs[0] and then back to songs[1].
        // backgroundSound picks songs[0] and StopWatchSound picks songs[1].
        music.changeMusic();
        Assert.Same(music.songs[0], source.clip);
        music.changeMusic();
        Assert.Same(music.songs[1], source.clip);
        music.backgroundSound();
        Assert.Same(music.songs[0], source.clip);
        music.StopWatchSound();
        Assert.Same(music.songs[1], source.clip);
    }

    [Fact]
    public void SoundEffects()
    {
        Enter("MenuLoading");
        SoundManager sound = Find<SoundManager>("SoundManager");
        AudioSource source = sound.GetComponent<AudioSource>();
        // Each sound method puts its clip on the one shared source, so the later call replaces the
        // earlier clip. The source must be playing afterwards.
        sound.BiteSoundClip();
        Assert.Same(sound.BiteSound, source.clip);
        sound.ButtonSoundClip();
        Assert.Same(sound.ButtonSound, source.clip);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void Popups()
    {
        Enter("MenuLoading");
        PopUpManager popUp = Find<PopUpManager>("PopupCanvas");
        // The flags are written in this button order. "100000" means only OK is shown, "011000"
        // only the quit yes and no buttons, and "000111" the three rating buttons.
        Image[] buttons = { popUp.okButton, popUp.appQuitYesButton, popUp.appQuitNoButton, popUp.rateYesButton, popUp.rateLaterButton, popUp.rateNeverButton };
        Action<Action, string> shows = (display, expected) =>
        {
            display();
            Assert.True(popUp.popUpCanvas.activeSelf);
            Assert.Equal(expected, string.Concat(Array.ConvertAll(buttons, b => b.gameObject.activeSelf ? "1" : "0")));
        };
        shows(popUp.DisplayPopUp, "100000");
        shows(popUp.displayApplicationQuitPopup, "011000");
        shows(popUp.showRatingPopup, "000111");

        // Never is stored as NeverRate 1. OK hides the canvas, and quitGame stops the host.
        popUp.RatingNeverPressed();
        Assert.Equal(1, PlayerPrefs.GetInt("NeverRate"));
        popUp.DisplayPopUp();
        popUp.OKPressed();
        Assert.False(popUp.popUpCanvas.activeSelf);
        popUp.quitGame();
        Assert.False(Host.running);
    }

    [Fact]
    public void RatingReminder()
    {
        // A start that is not the first, with oldDateTime six minutes back, must show the rating
        // popup on Menu. The stored time must also be reset to within the last minute.
        PlayerPrefs.SetInt("GettingFirstInstance", 1);
        PlayerPrefs.SetString("oldDateTime", DateTime.Now.AddMinutes(-6).ToString());
        Enter("Menu");
        PopUpManager popUp = Find<PopUpManager>("PopupCanvas");
        Assert.True(popUp.popUpCanvas.activeSelf);
        Assert.True(popUp.rateYesButton.gameObject.activeSelf);
        Assert.True(Convert.ToDateTime(PlayerPrefs.GetString("oldDateTime")) > DateTime.Now.AddMinutes(-1));
    }
}
