using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid());

    public JobTests() { Host.Reset(prefs); }

    [Fact]
    public void FirstRunSettings()
    {
        new GameObject("GlobalGameObject").AddComponent<GlobalGameObject>();
        Host.Step(0.02f);
        Assert.Equal(0, PlayerPrefs.GetInt("Level1Locked"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level2Locked"));
        Assert.Equal(170f, PlayerPrefs.GetFloat("Level9Time"));
        PlayerPrefs.SetInt("Level2Locked", 0);
        PlayerPrefs.Save();
        Host.Reset(prefs);
        new GameObject("GlobalGameObject").AddComponent<GlobalGameObject>();
        Host.Step(0.02f);
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Locked"));
    }
}
