/*
 * Checks the branches the jobs depend on: which levels get which goal, carried item or walk, the
 * best-time and last-level rules, damage and kill outcomes, punch choice, the rating delay and the
 * occluder hider's timing. Several tests loop over levels, calling Restart and StartMission for
 * each one so saved prefs carry over but scene state does not. Other tests change CurrentLevel on
 * one running LevelManager and drive its methods directly.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on, related cases grouped.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void BestTimeKeepsTheLargerValueAndNextStopsAtLevelTen()
    {
        // 20 is smaller than the stored 30, so the best stays 30. Level 10 is the last, so Next is
        // disabled.
        Enter("MenuLoading");
        PlayerPrefs.SetInt("CurrentLevel", 10);
        PlayerPrefs.SetFloat("Level10CompleteTime", 20);
        PlayerPrefs.SetFloat("Level10MaxCompletedTime", 30);
        Open("LevelComplete");
        Assert.Equal(30, PlayerPrefs.GetFloat("Level10MaxCompletedTime"));
        Assert.False(Find<LevelCompleteManager>("LevelCompleteManager").NextButton.interactable);

        Find<LevelCompleteManager>("LevelCompleteManager").MainMenuButtonPressed();
        Scenes.RunUntil("MenuLoading");
        Open("LevelComplete");
        // Replay keeps CurrentLevel at 10 and loads it again.
        Find<LevelCompleteManager>("LevelCompleteManager").ReplayButtonPressed();
        Scenes.RunUntil("Loading");
        Assert.Equal(10, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void ArrowAimsAtEndPointInLevels2And6And10()
    {
        LevelManager levelManager = StartMission(1);
        LookAtTargetController arrow = levelManager.Arrow.GetComponent<LookAtTargetController>();
        // For each level, AfterStory is run again under a changed CurrentLevel. The arrow's target
        // must be a child of Level[level-1], named EndPoint in levels 2, 6 and 10 and GlowPoint in
        // the rest.
        for (int level = 1; level <= 10; level++)
        {
            levelManager.CurrentLevel = level;
            levelManager.StartCoroutine(levelManager.AfterStory());
            Scenes.Run(0.6f);
            Assert.Same(levelManager.Level[level - 1].transform, arrow.Target.parent);
            Assert.Equal(level == 2 || level == 6 || level == 10 ? "EndPoint" : "GlowPoint", arrow.Target.name);
        }
    }

    [Fact]
    public void HoldingWalkOnlyWithTriggerInLevels3And4And8()
    {
        LevelManager levelManager = StartMission(1);
        PlayerController player = Find<PlayerController>("ScriptManager");
        Animation animation = player.PlayerBody.GetComponent<Animation>();
        player.AxisY = 1;
        // Walking forward always plays Walk_Forward without the trigger. With the trigger held,
        // only levels 3, 4 and 8 switch to WalkingHolding.
        for (int level = 1; level <= 10; level++)
        {
            levelManager.CurrentLevel = level;
            player.Trigger = false;
            Step();
            Assert.True(animation.IsPlaying("Walk_Forward"));
            player.Trigger = true;
            Step();
            Assert.Equal(level == 3 || level == 4 || level == 8, animation.IsPlaying("WalkingHolding"));
        }
    }

    [Fact]
    public void GoalSwapsTheCarriedItemOfEachLevel()
    {
        // Level 2's goal is its EndPoint and may carry no GlowPoint, which the null check allows.
        // Each assertion holds only for its own level's swap, and every level listed must reach
        // LevelComplete.
        foreach (int level in new[] { 1, 2, 3, 5, 8, 9 })
        {
            Restart();
            LevelManager levelManager = StartMission(level);
            Transform goal = levelManager.Level[level - 1].transform.Find(level == 2 ? "EndPoint" : "GlowPoint");
            GlowPoint glowPoint = goal.GetComponent<GlowPoint>();
            levelManager.Player.position = goal.position;
            Step();
            if (glowPoint != null)
            {
                TriggerObject hands = goal.GetComponent<TriggerObject>();
                Assert.Equal(level == 3, glowPoint.Food.activeSelf && !hands.HandBowl.activeSelf);
                Assert.Equal(level == 5, glowPoint.Basket.activeSelf);
                Assert.Equal(level == 8, glowPoint.DFood2.activeSelf && !hands.HandDFood.activeSelf && glowPoint.Dog.GetComponent<Animation>().IsPlaying("Eating"));
                Assert.Equal(level == 5, !hands.HandBasket.activeSelf);
                Assert.Equal(level == 9, glowPoint.Book.activeSelf && !hands.HandBook.activeSelf);
            }
            Scenes.RunUntil("LevelComplete");
        }
    }

    [Fact]
    public void PersonDiesOnTheSecondHitAndOneBlowCountsOnce()
    {
        StartMission(1);
        NormalPeople person = Person(new Vector3(20, 0, 0), new Vector3(20, 0, 0), false, 1.8f);
        Step();
        // Two hits in the same frame count once, so 1.8 only drops to 0.9. After 0.6 s a third hit
        // kills the person and turns their collider off.
        person.Damage();
        person.Damage();
        Assert.Equal(0.9f, person.Health, 3);
        Assert.True(person.IsAlive);
        Scenes.Run(0.6f);
        person.Damage();
        Assert.False(person.IsAlive);
        Assert.False(person.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void KillCompletesLevels3And9AndAnyHitFailsLevel8()
    {
        // A kill leaves level 1 running but completes levels 3 and 9 within 5 s.
        foreach (int level in new[] { 1, 3, 9 })
        {
            Restart();
            StartMission(level);
            NormalPeople person = Person(new Vector3(20, 0, 0), new Vector3(20, 0, 0), false, 0.9f);
            Step();
            person.Damage();
            Scenes.Run(5);
            Assert.Equal(level == 1 ? "MainGame" : "LevelComplete", Scene);
        }

        Restart();
        // In level 8 a leg blow fails the mission. Health is unchanged at 0.9, so the failure
        // comes from the hit alone, not from any damage.
        StartMission(8);
        NormalPeople struck = Person(new Vector3(20, 0, 0), new Vector3(20, 0, 0), false, 0.9f);
        Blow("leg", struck.transform.position);
        Scenes.RunUntil("LevelFailed");
        Assert.Equal(0.9f, struck.Health);
    }

    [Fact]
    public void FightsPunchOneWayOrTheOtherEvenly()
    {
        StartMission(1);
        NormalPeople fighter = Person(new Vector3(0, 0, 1), new Vector3(0, 0, 1), true, 1.8f);
        fighter.NormalMood = false;
        Animation animation = fighter.GetComponent<Animation>();
        int punch2 = 0;
        // Clearing isAttacking each frame forces a new punch choice 1000 times. Punch2 must come
        // between 420 and 580 times, that is 50% plus or minus 8%.
        for (int fight = 0; fight < 1000; fight++)
        {
            fighter.isAttacking = false;
            Step();
            punch2 += animation.IsPlaying("Punch2") ? 1 : 0;
        }
        Assert.InRange(punch2, 420, 580);
    }

    [Fact]
    public void RatingPopupNotBeforeFiveMinutesAndNeverAfterNever()
    {
        // Four minutes is too soon for the popup. Sixty minutes is long enough, but NeverRate 1
        // still keeps it hidden.
        foreach (int minutes in new[] { 4, 60 })
        {
            Restart();
            PlayerPrefs.SetInt("GettingFirstInstance", 1);
            PlayerPrefs.SetInt("NeverRate", minutes == 60 ? 1 : 0);
            PlayerPrefs.SetString("oldDateTime", DateTime.Now.AddMinutes(-minutes).ToString());
            Enter("Menu");
            Assert.False(Find<PopUpManager>("PopupCanvas").popUpCanvas.activeSelf);
        }
    }

    [Fact]
    public void OccluderHiderIgnoresTheFirstFourSecondsAndShowsOnlyWhatItHid()
    {
        GameObject view = Scenes.New("View");
        Scenes.Sphere(view, 5, true);
        view.AddComponent<collision>();
        GameObject wall = Scenes.New("Wall");
        wall.tag = "Ignore";
        Renderer renderer = wall.AddComponent<Renderer>();
        Scenes.Sphere(wall, 1, false);
        // The wall starts inside the trigger, so it enters during the first four seconds and is
        // not hidden.
        Scenes.Run(4.1f);
        Assert.True(renderer.enabled);

        // The renderer is hidden by hand, not by the hider, so leaving the trigger does not show
        // it again.
        renderer.enabled = false;
        wall.transform.position = new Vector3(100, 0, 0);
        Step();
        Assert.False(renderer.enabled);
    }
}
