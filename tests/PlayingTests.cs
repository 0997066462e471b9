/*
 * Tests for entering levels and returning from them. They cover what playing prints, the reminder
 * it schedules and the present box on a later play, event modes gated at level 161, back-key
 * timing and the listener stack, premium offers by threshold, and the music of each mode. Each
 * test starts a fresh scene through GameTest before driving it with Run.
 */
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;

public class PlayingTests : GameTest
{
    [Fact]
    public void PlayingALevelOpensTheGame()
    {
        Start();
        string printed = Run("play normal 12");
        Assert.All(new[] { "SOUND openGame 1", "MUSIC PAUSED", "FIREBASE level normal 12", "FACEBOOK level normal 12", "AD interstitial shown" }, line => Assert.Contains(line, printed));
        Assert.False(Active("MenuController"));
        Assert.True(Active("GameController"));
        Assert.Equal("LEVEL 12", Text("LevelText"));
        Assert.Equal(12, PlayerPrefs.GetInt("SelectedLevel_normal"));
        // Reminder id 10 is due 24 to 36 hours ahead and lands between 10:00 and 23:59 local time.
        TimeSpan delay = NotificationManager.pending[10].Delay;
        Assert.InRange(delay.TotalHours, 24, 36);
        Assert.InRange(DateTime.Now.Add(delay).Hour, 10, 23);
        // Replaying cancels pending reminder 10 first. The second play shows no present box, but
        // the third shows one with one hint.
        Assert.Contains("NOTIFICATION #10 cancelled: True", Run("play normal 12"));
        Assert.False(Active("PresentBox"));
        Run("play normal 12");
        Assert.True(Active("PresentBox"));
        Assert.Equal("1 HINT", Text("RewardText"));
    }

    /// <summary>
    /// With 160 levels unlocked, Halloween and Challenge show a message naming level 161 instead of
    /// the game. Dismissing it shows normal chapter 2, even though a hardest chapter was selected.
    /// </summary>
    [Theory]
    [InlineData("halloween", 160, false)]
    [InlineData("halloween", 161, true)]
    [InlineData("challenge", 160, false)]
    [InlineData("challenge", 161, true)]
    public void EventModesOpenFromLevel161(string mode, int unlocked, bool opens)
    {
        Start("TotalUnlockedLevel_normal=" + unlocked);
        Run("click MenuController Select hardest 1", "play " + mode + " 3");
        Assert.Equal(opens, Active("GameController"));
        Assert.Equal(!opens, Active("MessagePanel"));
        if (!opens)
        {
            Assert.Contains("LEVEL 161", Text("Message"));
            Run("click MessagePanel Deactive");
            Assert.Equal("NORMAL 2", Text("ChapterText"));
        }
    }

    /// <summary>
    /// Escape from a game or the cloud panel returns to the menu and leaves only the menu as
    /// listener. A second escape quits only after 1.5 s (1.3 + 0.2) from a game, or 0.4 s (0.3 +
    /// 0.1) from the panel. The early press does not restart the count.
    /// </summary>
    [Theory]
    [InlineData("play normal 12", "wait 1.3", "wait 0.2")]
    [InlineData("click CloudSavingPanel SetUp 42 Ann", "wait 0.3", "wait 0.1")]
    public void BackReturnsToTheMenuThenWaitsOnePointFiveSecondsFromAGameElseZeroPointFour(string open, string tooSoon, string rest)
    {
        Start();
        Run(open, "key escape");
        Assert.True(Active("MenuController"));
        Assert.False(Active("GameController") || Active("CloudSavingPanel"));
        Assert.Equal(new OnBack[] { MenuController.Instance }, BackButton.Instance.listenners);
        Run(tooSoon, "key escape");
        Assert.False(Application.hasQuit);
        Run(rest, "key escape");
        Assert.True(Application.hasQuit);
    }

    /// <summary>
    /// Two SetUp calls in one frame give a count of 2: the menu plus a single panel entry.
    /// </summary>
    [Fact]
    public void AListenerSetUpTwiceInOneFrameIsPushedOnce()
    {
        Start();
        BackButton.Instance.SetUp(Controller.Instance.cloudSavingPanel);
        BackButton.Instance.SetUp(Controller.Instance.cloudSavingPanel);
        Run("wait 0");
        Assert.Equal(2, BackButton.Instance.listenners.Count);
    }

    /// <summary>
    /// Leaving level 95 marks thresholds 30 and 90 but not 150 or 200. Later, leaving level 40
    /// offers nothing, since threshold 30 is already marked.
    /// </summary>
    [Fact]
    public void BackToTheMenuOffersPremiumOncePerThreshold()
    {
        Start();
        Run("play normal 95", "key escape");
        Assert.True(Active("PremiumPanel"));
        Assert.Equal(new[] { 0, 0, 1, 1 }, new[] { 200, 150, 90, 30 }.Select(level => PlayerPrefs.GetInt("DidShowPremiumOnLevel_" + level)));
        Run("click PremiumPanel Deactive", "wait 1.5", "play normal 40", "key escape");
        Assert.False(Active("PremiumPanel"));
    }

    /// <summary>
    /// UsingAd=0 stops the interstitial, and 161 unlocked opens the event modes. The trailing "\n"
    /// makes the music name match exactly. Unlike normal level 95, no premium panel appears.
    /// </summary>
    [Theory]
    [InlineData("halloween", "halloweenTheme")]
    [InlineData("christmas", "jinglebell")]
    [InlineData("hardest", "theme")]
    public void BackToTheMenuPlaysTheSelectedModesMusic(string mode, string music)
    {
        Start("TotalUnlockedLevel_normal=161", "UsingAd=0");
        Assert.DoesNotContain("AD interstitial", Run("click MenuController Select " + mode + " 0", "play " + mode + " 95"));
        Assert.Contains("MUSIC " + music + "\n", Run("key escape"));
        Assert.False(Active("PremiumPanel"));
    }
}
