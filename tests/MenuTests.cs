/*
 * Tests for the menu screens. Each test opens a fresh scene through Start, which can seed
 * PlayerPrefs entries as "key=value" strings, and must do so before any Run call, since Run drives
 * that scene. Run feeds text commands and returns what was printed since the previous call. The
 * tests then check printed lines, active objects, Text contents, PlayerPrefs and static Controller
 * tables. The level tables and the GetValue parsing are static, so those tests call them without a
 * scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Chapter index 2 appears as "HARDEST 3" and needs level 80, the third entry of the default
    /// table [0,40,80,...]. So 79 unlocked normal levels keep it locked and 80 opens it. The
    /// trailing "&lt;" pins the number, so 800 would not match.
    /// </summary>
    [Theory]
    [InlineData(79, true)]
    [InlineData(80, false)]
    public void AHardestChapterOpensWithItsNormalLevel(int unlocked, bool locked)
    {
        Start("TotalUnlockedLevel_normal=" + unlocked);
        Run("click MenuController Select hardest 2");
        Assert.Equal("HARDEST 3", Text("ChapterText"));
        Assert.Equal(locked, Active("ChapterLockPanel"));
        Assert.Contains("LEVEL 80<", Text("LockText"));
        // activeSelf checks the button's own flag, whatever its parent's visibility, unlike
        // Active, which uses activeInHierarchy.
        Assert.True(scene.objects["NormalModeButton"].activeSelf);
    }

    /// <summary>
    /// Index 12 lies past the nine-entry default table, and the lock text asks for level 10000.
    /// With 100 levels unlocked, ToNormal shows "NORMAL 4", the chapter the test name ties to the
    /// next level, and hides the lock panel.
    /// </summary>
    [Fact]
    public void AnUnknownChapterStaysLockedAndToNormalGoesToTheNextLevelsChapter()
    {
        Start("TotalUnlockedLevel_normal=100");
        Run("click MenuController Select hardest 12");
        Assert.True(Active("ChapterLockPanel"));
        Assert.Contains("LEVEL 10000<", Text("LockText"));
        Run("click ChapterLockPanel ToNormal");
        Assert.Equal("NORMAL 4", Text("ChapterText"));
        Assert.False(Active("ChapterLockPanel"));
    }

    [Fact]
    public void CloudSavingKeepsTheProgressUnderTheId()
    {
        Start("TotalUnlockedLevel_normal=50");
        // SetUp registers the panel as a back-button listener, which the next assertion checks,
        // and SaveData stores the progress under id 42.
        Assert.Contains("SOUND popUpOpen", Run("click CloudSavingPanel SetUp 42 Ann", "click CloudSavingPanel SaveData"));
        Assert.Contains(Controller.Instance.cloudSavingPanel, BackButton.Instance.listenners);
        // The pref is overwritten, so RetrieveData can only report 50 by restoring the saved
        // value.
        PlayerPrefs.SetInt("TotalUnlockedLevel_normal", 1);
        Assert.Contains("MUSIC theme", Run("click CloudSavingPanel RetrieveData"));
        Assert.Equal(50, PrefInfo.GetTotalUnlockedLevel(GameMode.normal));
        // Closing plays the click sound and the close animation, hides the panel and drops its
        // listener, leaving one entry.
        string printed = Run("click CloudSavingPanel Close");
        Assert.Contains("SOUND clickSFX", printed);
        Assert.Contains("ANIMATION Close CloudSavingPanel", printed);
        Assert.False(Active("CloudSavingPanel"));
        Assert.Single(BackButton.Instance.listenners);
    }

    /// <summary>
    /// Id 404 has no save: only a message naming the user is printed, no music restarts, and the
    /// progress stays at 50.
    /// </summary>
    [Fact]
    public void RetrievingAnIdWithNoSaveOnlySaysSo()
    {
        Start("TotalUnlockedLevel_normal=50");
        string printed = Run("click CloudSavingPanel SetUp 404 Bob", "click CloudSavingPanel RetrieveData");
        Assert.Contains("NO CLOUD SAVE FOR Bob", printed);
        Assert.DoesNotContain("MUSIC", printed);
        Assert.Equal(50, PrefInfo.GetTotalUnlockedLevel(GameMode.normal));
    }

    /// <summary>
    /// The slot is active by default, and a press is logged to Firebase. Clean rechecks UsingAd, so
    /// setting it to 0 hides the slot.
    /// </summary>
    [Fact]
    public void TheAdsSlotShowsOnlyWhileAdsAreInUse()
    {
        Start();
        Assert.True(Active("AdsPlacement"));
        Assert.Contains("FIREBASE press premium banner", Run("click AdsPlacement LogPress"));
        PlayerPrefs.SetInt("UsingAd", 0);
        Run("click MenuController Clean");
        Assert.False(scene.objects["AdsPlacement"].activeSelf);
    }

    [Fact]
    public void PickingALanguageTranslatesTheMenu()
    {
        Start();
        // Language index 1 gives the French texts asserted here for the play, shop and retry
        // labels.
        Run("click LanguagePicker Select 1");
        Assert.Equal("JOUER", Text("PlayText"));
        Assert.Equal("BOUTIQUE", Text("ShopText"));
        Assert.Equal("REJOUER", Text("RetryText"));
    }

    [Fact]
    public void RemindersAreCancelledAtLaunchAndById()
    {
        Start();
        Run("play normal 12");
        LocalNotificationManager.Instance.Set(3, TimeSpan.FromHours(1), "title", "message", new Color(1, 1, 1));
        Assert.Equal(new[] { 3, 10 }, NotificationManager.pending.Keys.OrderBy(id => id));
        LocalNotificationManager.Instance.Cancel(10);
        Assert.Equal(new[] { 3 }, NotificationManager.pending.Keys);
        Start();
        Assert.Empty(NotificationManager.pending);
    }

    /// <summary>
    /// Amounts are read as hints then skips. "0 2" gives "2 SKIPS", "1 0" gives "1 HINT", and "3 1"
    /// gives "1 SKIP", so skips win when both are nonzero, and a count of one drops the "S".
    /// </summary>
    [Theory]
    [InlineData("0 2", "2 SKIPS")]
    [InlineData("1 0", "1 HINT")]
    [InlineData("3 1", "1 SKIP")]
    public void ThePresentBoxNamesItsReward(string amounts, string reward)
    {
        Start();
        Run("click PresentBox SetUp " + amounts);
        Assert.True(Active("Box"));
        Assert.Equal(reward, Text("RewardText"));
    }

    /// <summary>
    /// After 0.4 s the box open animation has played but the reward is still hidden. At 0.5 s the
    /// fireworks and unbox sound fire, the reward replaces the box, and one second later the
    /// PresentBox closes.
    /// </summary>
    [Fact]
    public void OpeningThePresentShowsTheRewardThenCloses()
    {
        Start();
        Assert.Contains("ANIMATION Open Box", Run("click PresentBox SetUp 0 2", "click PresentBox OpenPresent", "wait 0.4"));
        Assert.False(Active("Reward"));
        string printed = Run("wait 0.1");
        Assert.Contains("PARTICLES FireWork", printed);
        Assert.Contains("SOUND unboxPresent 0.5", printed);
        Assert.True(Active("Reward"));
        Assert.False(Active("Box"));
        Assert.Contains("ANIMATION Close PresentBox", Run("wait 1"));
        Assert.False(Active("PresentBox"));
    }

    /// <summary>
    /// At 25 the tag reads "25%" and the price texts match GetPrice(3) and GetPrice(4). At 0 the
    /// tag, sale price and PremiumPrice are all hidden.
    /// </summary>
    [Fact]
    public void ASaleShowsItsBadgesAndPricesUntilItIsZero()
    {
        Start();
        Run("click SaleManagement ApplySale 25");
        Assert.Equal("25%", Text("SaleText"));
        Assert.True(Active("SaleTag") && Active("SalePrice"));
        Assert.Equal(MasterControl.Instance.GetPrice(3), Text("PriceText"));
        Assert.Equal(MasterControl.Instance.GetPrice(4), Text("OriginalPriceText"));
        Run("click SaleManagement ApplySale 0");
        Assert.False(Active("SaleTag") || Active("SalePrice") || Active("PremiumPrice"));
    }

    /// <summary>
    /// Sixty zero-length waits advance one frame each, and the angle reaches both 6 and 14 within
    /// 0.1 degrees, a swing of 4 degrees either side of 10.
    /// </summary>
    [Fact]
    public void TheSaleTagSwingsFourDegreesAroundItsStartingAngle()
    {
        Start();
        Run("click SaleManagement ApplySale 25");
        float[] angles = Enumerable.Range(0, 60).Select(frame => { Run("wait 0"); return scene.objects["SaleTag"].transform.localEulerAngles.z; }).ToArray();
        Assert.InRange(angles.Min(), 6f, 6.1f);
        Assert.InRange(angles.Max(), 13.9f, 14f);
    }

    /// <summary>
    /// The static tables need no scene. Modes 6 and -1 lie outside the enum and each lookup returns
    /// 0, so the sum is 0.
    /// </summary>
    [Fact]
    public void LevelTablesAndColoursFollowTheMode()
    {
        Assert.Equal(616, Controller.GetTotalLevel(GameMode.normal));
        Assert.Equal(6, Controller.GetTotalLevelPerChapter(GameMode.hardest));
        Assert.Equal(2, Controller.GetTotalChapter(GameMode.christmas));
        Assert.Equal(0, Controller.GetTotalLevel((GameMode)6) + Controller.GetTotalLevelPerChapter((GameMode)6) + Controller.GetTotalChapter((GameMode)(-1)));
        Start();
        Controller controller = Controller.Instance;
        // For chapter 3, normal mode (0) uses entry 3 itself. Modes 1, 2, 3 and 5 use the fixed
        // entries 35, 36, 37 and 38, and mode 4 uses entry 0.
        int[] ids = new[] { 3, 35, 36, 37, 0, 38 };
        for (int mode = 0; mode < ids.Length; mode++)
        {
            Assert.Equal(controller.backGroundColors[ids[mode]], controller.GetBackGroundColor(3, (GameMode)mode));
            Assert.Equal(controller.themeMaterials[ids[mode]].color, controller.GetThemeColor(3, (GameMode)mode));
        }
    }

    [Fact]
    public void GetValueFallsBackToTheDefaultThenToAnEmptyList()
    {
        // GetValue parses a JSON array into strings. Bad input falls back to the parsed default,
        // and a bad default gives an empty list.
        Assert.Equal(new[] { "1", "a" }, Controller.GetValue("[1,\"a\"]", "[2]"));
        Assert.Equal(new[] { "2" }, Controller.GetValue("oops", "[2]"));
        Assert.Empty(Controller.GetValue("oops", "bad"));
        // The list overload replaces the table and the (index, value) overload sets one entry, so
        // [5,9] becomes [5,7].
        Controller.SetHardestLevelModeUnlockedLevel(new List<string> { "5", "9" });
        Controller.SetHardestLevelModeUnlockedLevel(1, 7);
        Assert.Equal(new[] { 5, 7 }, Controller.hardestModeUnlockedLevels);
    }

    [Fact]
    public void PassedDataFallsBackToItsOwnModesDefault()
    {
        Start();
        // The daily totals start at their default. Bad input to SetUpPlayerPassedData leaves the
        // hardest totals at the hardest default, not the daily one.
        Assert.Equal(new[] { "310", "95" }, Controller.Instance.dailyPlayerPassedTotal);
        Controller.Instance.SetUpPlayerPassedData("oops");
        Assert.Equal(new[] { "1520", "860" }, Controller.Instance.hardestPlayerPassedTotal);
    }
}
