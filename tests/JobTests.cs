using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of the game, through the scripts as the scenes join them.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void LevelSelect()
    {
        Enter("SelectLevel");
        SelectLevelManager select = Find<SelectLevelManager>("SelectLevelManager");
        select.LevelButtonPressed(2);
        Scenes.Run(5);
        Assert.Equal("SelectLevel", Scene);
        Assert.True(Find<PopUpManager>("PopupCanvas").okButton.gameObject.activeInHierarchy);
        Assert.Equal("Alert", Find<PopUpManager>("PopupCanvas").popUpHeadingText.text);

        select.LevelButtonPressed(1);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        Scenes.RunUntil("Loading");
    }

    [Fact]
    public void MissionStartAndStory()
    {
        PlayerPrefs.SetInt("CurrentLevel", 3);
        Enter("MainGame");
        LevelManager levelManager = Find<LevelManager>("ScriptManager");
        Assert.True(levelManager.Level[2].activeSelf);
        Assert.True(GameObject.Find("Typewriter (3)").activeSelf);
        Scenes.Run(1);
        Assert.False(levelManager.ActiveTimer);

        Scenes.RunUntil(() => levelManager.ActiveTimer);
        Assert.Equal("Mission 3: reach the goal in time.", levelManager.DialogBox.transform.Find("Typewriter (3)").GetComponent<Text>().text);
        Assert.Equal(levelManager.Level[2].transform.Find("SpawnPoint").position, levelManager.Player.position);
        Assert.False(levelManager.DialogBox.activeSelf);
        Assert.True(levelManager.PauseButton.activeSelf);
        Assert.Same(levelManager.Level[2].transform.Find("GlowPoint"), levelManager.Arrow.GetComponent<LookAtTargetController>().Target);
    }
}
