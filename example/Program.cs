using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays once through as a user would: splash, menu, Play, level 1, its story, the walk to the
/// goal and the LevelComplete screen, then prints the saved progress.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Reset();
        Scenes.Install();
        SceneManager.LoadScene(0);
        Scenes.RunUntil("Menu");
        UnityEngine.Object.FindObjectOfType<MainMenuManager>().PlayButtonPressed();
        Scenes.RunUntil("SelectLevel");
        UnityEngine.Object.FindObjectOfType<SelectLevelManager>().LevelButtonPressed(1);
        Scenes.RunUntil("MainGame");
        Scenes.RunUntil(() => GameObject.Find("PauseButton") != null);
        Console.WriteLine("Story over, the timer runs");
        GameObject.Find("ScriptManager").GetComponent<PlayerController>().AxisY = 1;
        Scenes.RunUntil("LevelComplete");
        Console.WriteLine("Level2Locked " + PlayerPrefs.GetInt("Level2Locked"));
        Console.WriteLine("Level1CompleteTime " + PlayerPrefs.GetFloat("Level1CompleteTime"));
        Console.WriteLine("Level1MaxCompletedTime " + PlayerPrefs.GetFloat("Level1MaxCompletedTime"));
    }
}
