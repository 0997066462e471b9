using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's static state (the scene, PlayerPrefs): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game from a fresh scene, as the example does, and reads what it prints.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
    }

    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }
}

public class StartUpTests : GameTest
{
    [Fact]
    public void StartUpShowsTheMenuAndLoadsTheSavedData()
    {
        Scene scene = new Scene("LastPlayerPassedDataDaily=[7,3]", "TotalUnlockedLevel_hardest=5", "TotalFinishedLevel_challenge=2");
        scene.Run("show");
        string printed = Printed();
        Assert.Contains("\nTitle\n", printed);
        Assert.Contains("ChapterText: NORMAL 1\n", printed);
        Assert.DoesNotContain("GameController", printed);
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
        new Scene(pref);
        Assert.Equal(expected, Controller.hardestModeUnlockedLevels);
    }
}
