using System;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the engine's static state (the scene, PlayerPrefs): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game from a fresh scene, as the example does, and reads what it prints.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();
    protected Scene scene;

    protected GameTest()
    {
        Console.SetOut(output);
    }

    /// <summary>
    /// Starts the game from a fresh scene and returns what its first second printed.
    /// </summary>
    protected string Start(params string[] prefs)
    {
        scene = new Scene(prefs);
        return Run();
    }

    /// <summary>
    /// Runs the commands, as the example reads them, and returns what was printed since the last call.
    /// </summary>
    protected string Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            scene.Run(command);
        }
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected bool Active(string name)
    {
        return scene.objects[name].activeInHierarchy;
    }

    protected string Text(string name)
    {
        return scene.objects[name].GetComponent<UnityEngine.UI.Text>().text;
    }
}

public class StartUpTests : GameTest
{
    [Fact]
    public void StartUpShowsTheMenuAndLoadsTheSavedData()
    {
        string printed = Start("LastPlayerPassedDataDaily=[7,3]", "TotalUnlockedLevel_hardest=5", "TotalFinishedLevel_challenge=2") + Run("show");
        Assert.Contains("\nTitle\n", printed);
        Assert.Contains("ChapterText: NORMAL 1\n", printed);
        Assert.DoesNotContain("GameController", printed);
        Assert.DoesNotContain("PremiumPanel", printed);
        Assert.Contains("MUSIC theme\n", printed);
        Assert.Contains("OPEN URL " + Controller.GetStoreLink(), printed);
        Assert.All(PrefInfo.modeName, mode => Assert.True(PlayerPrefs.HasKey("TotalUnlockedLevel_" + mode)));
        Assert.Equal(5, PrefInfo.GetTotalUnlockedLevel(GameMode.hardest));
        Assert.Equal(2, PrefInfo.GetTotalUnlockedLevel(GameMode.challenge));
        Assert.Equal(new[] { 0, 40, 80, 120, 160, 200, 250, 300, 350 }, Controller.hardestModeUnlockedLevels);
        Assert.Equal(new[] { "1520", "860" }, Controller.Instance.hardestPlayerPassedTotal);
        Assert.Equal(new[] { "7", "3" }, Controller.Instance.dailyPlayerPassedTotal);
    }

    [Theory]
    [InlineData("LastUnlockedLevelsData=[5,6]", new[] { 5, 6 })]
    [InlineData("LastUnlockedLevelsData=oops", new[] { 0, 40, 80, 120, 160, 200, 250, 300, 350 })]
    public void HardestChaptersComeFromTheSavedJsonElseTheDefault(string pref, int[] expected)
    {
        Start(pref);
        Assert.Equal(expected, Controller.hardestModeUnlockedLevels);
    }
}
