/*
 * Runs as a singleton that drives startup and switches between menu and game. Awake sets Instance,
 * then the Start coroutine loads the unlocked-level thresholds and passed-player data from prefs,
 * falling back to default JSON when parsing fails. It then backfills per-mode totals, checks the
 * app identifier, shows the menu and sets up the daily challenge. ActiveGame gates the event and
 * challenge modes and otherwise hands a level to the game. Static per-mode tables are indexed by
 * the integer value of GameMode.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Controller : MonoBehaviour
{
    public string json;

    public string json_daily;
    public string defaultUnlockedLevelsJson;
    public Material[] themeMaterials;
    public Color[] themeMedalColors;
    public Color[] backGroundColors;

    [SerializeField]
    public MenuController menuController;

    [SerializeField]
    public GameController gameController;

    /// <summary>
    /// Each table has one entry per mode in GameMode order, where total levels = chapters × levels
    /// per chapter: normal is 22 × 28 = 616, and hardest is 9 × 6 = 54.
    /// </summary>
    public static int[] totalLevelPerChapterList = new int[] { 28, 6, 26, 16, 0, 16 };
    public static int[] totalChapterList = new int[] { 22, 9, 1, 2, 0, 2 };
    public static int[] totalLevelList = new int[] { 616, 54, 26, 32, 0, 32 };
    public static string[] chapterNames = new string[] { "NORMAL", "HARDEST", "DAILY", "HALLOWEEN", "OCEAN", "CHRISTMAS" };
    /// <summary>
    /// Bounds the mode loop in FetchTotalUnlockedLevel, so it must match the table lengths and
    /// PrefInfo.modeName.
    /// </summary>
    public static int TOTAL_MODE = 6;

    public MessagePanel messagePanel;
    /// <summary>
    /// ActiveGame blocks event and challenge modes while the normal unlocked total is at most 160.
    /// </summary>
    public static int EVENT_MODE_UNLOCK_LEVEL = 161;

    public List<string> hardestPlayerPassedTotal = new List<string>();
    public List<string> dailyPlayerPassedTotal = new List<string>();
    public List<int> tutorialLevelList = new List<int>();

    public GameObject title;

    public PremiumPanel premiumPanel;

    public static double dailyWaitTime = 24;
    /// <summary>
    /// In minutes, so 24 × 60 = 1440, one day; ActiveGame uses it for the reminder delay.
    /// </summary>
    public static double remindPlayTime = 24 * 60;

    public GameMode currentGameMode;
    /// <summary>
    /// These slots in themeMaterials and backGroundColors sit after the normal chapter entries, so
    /// both arrays need at least 39 elements.
    /// </summary>
    public static int hardestModeID = 35;
    public static int dailyModeID = 36;
    public static int halloweenModeID = 37;
    public static int christmasID = 38;
    public DailyChallengeManager dailyChallengeManager;

    public CloudSavingPanel cloudSavingPanel;

    public PresentBox presentBox;
    public PresentBox presentBoxMenu;

    public static List<int> hardestModeUnlockedLevels = new List<int>();
    public static string storeLink = "https://play.google.com/store/apps/details?id=com.taldetia.ultrasharp.cutitdown";
    public static string storeLink_IOS = "https://itunes.apple.com/us/app/cut-it-ultra-sharp/id1434673207?ls=1&mt=8";
    public static string fanpageLink = "https://www.facebook.com/taldetiastudio";
    public static int versionCode = 61;

    public static bool TEST_MODE = false;
    public static bool TEST_MODE_HINT = false;
    public static bool TEST_FUNCTION_MODE = false;
    /// <summary>
    /// Three rows of five phrases each.
    /// </summary>
    public static string[,] congratTexts = new string[,] { { "You can do it better",
        "OK, Try again",
            "C'mon man",
            "Really?",
            "Not that good"},
        {"Pretty good",
            "Just a little more",
            "Try harder",
            "Nice",
            "Good good"},
        { "Very Niceee",
        "Good job",
            "Awesome",
            "Keep it up",
            "Nice Cut"} };

    public static Controller Instance
    {
        get;
        set;
    }

    private void Awake()
    {
        Application.targetFrameRate = 60;
        // Set in Awake so other components can use Instance from their Start.
        Instance = this;
    }

    private void Start()
    {
        StartCoroutine(DelayStart());
    }

    private IEnumerator DelayStart()
    {
        title.active = true;
        yield return new WaitForSeconds(0.05f);
        try
        {
            // SetHardestLevelModeUnlockedLevel clears the list first, so a bad number partway
            // through leaves it partial. If this line throws, the next line is skipped and
            // hardestPlayerPassedTotal keeps its previous value.
            SetHardestLevelModeUnlockedLevel(GetValue(PrefInfo.GetLastUnlockedLevelsData(), defaultUnlockedLevelsJson));
            SetUpPlayerPassedData(PrefInfo.GetLastPlayerPassedData());
        }
        catch
        {
            Debug.Log("LOI 2412412512");
        }
        yield return null;
        FetchTotalUnlockedLevel();
        // A mismatch only opens the store; the menu is still prepared afterwards.
        if (!CheckBundleId())
        {
            MasterControl.Instance.ToStore();
        }
        PrepareMenu(true);
        yield return null;
        dailyChallengeManager.SetUp();
    }

    public void FetchTotalUnlockedLevel()
    {
        for (int modeInt = 0; modeInt < TOTAL_MODE; modeInt++)
        {
            GameMode mode = (GameMode)modeInt;
            // Only missing keys are seeded from the finished-level count, so stored totals are
            // never overwritten.
            if (!PlayerPrefs.HasKey("TotalUnlockedLevel_" + PrefInfo.modeName[modeInt]))
            {
                PrefInfo.SetTotalUnlockedLevel(PrefInfo.GetTotalFinishedLevel(mode), mode);
            }
        }
    }

    public bool CheckBundleId()
    {
        // Lowercasing makes the identifier match case-insensitive.
        if (Application.identifier.ToLower().Equals("com.taldetia.ultrasharp.cutitdown"))
        {
            return true;
        }
        return false;
    }

    public void PrepareMenu(bool first = false)
    {
        try
        {
            if (MenuController.Instance.currentSelectedMode.Equals(GameMode.halloween))
            {
                SoundManager.Instance.PlayMusic(SFX.halloweenTheme);
            }
            else if (MenuController.Instance.currentSelectedMode.Equals(GameMode.christmas))
            {
                SoundManager.Instance.PlayMusic(SFX.jinglebell);
            }
            else
            {
                SoundManager.Instance.PlayMusic(SFX.theme);
            }
        }
        catch
        {
            // Any exception from the mode lookup falls back to the default theme.
            SoundManager.Instance.PlayMusic(SFX.theme);
        }
        menuController.Clean();
        menuController.Show();
        menuController.SetUp();
        gameController.ui.Hide();
        gameController.Hide();
        try
        {
            gameController.Clean();
        }
        catch
        {
            Debug.Log("ERROR 1012412");
        }
        // Skipped on the first menu after launch. Thresholds are checked from highest to lowest.
        // For level 160, 200 fails and 150 passes, so the panel opens and the flags for 150, 90
        // and 30 are all set, which means the lower thresholds are skipped later in the same loop.
        if (!first && PrefInfo.IsUsingAd())
        {
            int currentPlayingLevel = gameController.selectedLevelData.level;
            int[] targetPassLevel = new int[] { 200, 150, 90, 30 };
            for (int x = 0; x < targetPassLevel.Length; x++)
            {
                if (currentPlayingLevel >= targetPassLevel[x] && PlayerPrefs.GetInt("DidShowPremiumOnLevel_" + targetPassLevel[x], 0) == 0)
                {
                    premiumPanel.Active();
                    for (int y = x; y < targetPassLevel.Length; y++)
                    {
                        PlayerPrefs.SetInt("DidShowPremiumOnLevel_" + targetPassLevel[y], 1);
                    }
                }
            }
        }
    }

    public static int GetVersionCode()
    {
        return versionCode;
    }

    /// <summary>
    /// Polls every frame until the message panel is inactive, then restarts the menu.
    /// </summary>
    private IEnumerator WaitForMessage()
    {
        GameObject messageContainer = messagePanel.gameObject;
        while (messageContainer.activeSelf)
        {
            yield return null;
        }
        menuController.HotStart();
    }

    public void ActiveGame(LevelData levelData)
    {
        if (levelData.mode.Equals(GameMode.halloween) || levelData.mode.Equals(GameMode.christmas))
        {
            // Needs at least 161 normal levels unlocked; a count of 160 shows the message and
            // returns before any game setup.
            if (PrefInfo.GetTotalUnlockedLevel(GameMode.normal) <= EVENT_MODE_UNLOCK_LEVEL - 1)
            {
                Instance.messagePanel.SetUp(string.Format("COMPLETE <size=22><color=#FFAA3B>LEVEL {0}</color></size><size=15><color=#686868>\nin NORMAL MODE TO UNLOCK</color></size>", EVENT_MODE_UNLOCK_LEVEL), "Come back later", "Thank you");
                Instance.messagePanel.Active();
                StartCoroutine(WaitForMessage());
                return;
            }
        }
        if (levelData.mode.Equals(GameMode.challenge))
        {
            // The daily challenge has the same gate as the event modes.
            if (PrefInfo.GetTotalUnlockedLevel(GameMode.normal) <= EVENT_MODE_UNLOCK_LEVEL - 1)
            {
                Instance.messagePanel.SetUp(string.Format("COMPLETE <size=22><color=#FFAA3B>LEVEL {0}</color></size><size=15><color=#686868>\nin NORMAL MODE TO UNLOCK</color></size>", EVENT_MODE_UNLOCK_LEVEL), "Come back later", "Thank you");
                Instance.messagePanel.Active();
                StartCoroutine(WaitForMessage());
                return;
            }
        }
        SoundManager.Instance.PlaySFX(SFX.openGame, 1f);
        menuController.Hide();
        gameController.Show();
        gameController.ui.Show();
        PrepareGame(levelData);

        FacebookManager.Instance.LogLevel(levelData.level, levelData.mode);

        // PrepareGame has already set the level at this point.
        gameController.CheckStuck();
        try
        {
            // Removes any pending reminder with id 10 before scheduling a new one under that id.
            LocalNotificationManager.Instance.Cancel(10);
        }
        catch
        {
            Debug.Log("CANCEL ERROR 4104124");
        }
        string[] titleNotify = new string[] { "It has been a while", "Did you finish the game?", "Cut it now" };
        string[] contentNotify = new string[] { "Where are you?", "Or just get bored?", "Cut it down" };
        // The reminder lands 1440 minutes from now. If it would fall between hour 0 and 9, it is
        // pushed back by (12 − hour) hours. For example, a goal hour of 3 adds 540 minutes,
        // landing at about 12.
        DateTime goalTime = DateTime.Now.AddMinutes(remindPlayTime);
        double addingMinute = 0;
        if (goalTime.Hour >= 0 && goalTime.Hour <= 9)
        {
            addingMinute = (12 - goalTime.Hour) * 60;
        }
        // Title and content are chosen independently, so they can come from different pairs.
        LocalNotificationManager.Instance.Set(10, TimeSpan.FromMinutes(remindPlayTime + addingMinute), titleNotify[UnityEngine.Random.Range(0, titleNotify.Length)], contentNotify[UnityEngine.Random.Range(0, contentNotify.Length)], new Color(1, 1, 1), Assets.SimpleAndroidNotifications.NotificationIcon.Event);
    }

    public void PrepareGame(LevelData levelData)
    {
        FireBaseManager.Instance.LogLevel(levelData.level, levelData.mode);
        SoundManager.Instance.PauseMusic();
        PrefInfo.SetSelectedLevel(levelData.level, levelData.mode);
        // The game is cleaned before SetUp so the new level starts from a reset state.
        gameController.Clean();
        gameController.SetUp(levelData);
        gameController.CheckAd();
    }

    /// <summary>
    /// An out-of-range mode index lands in the catch and returns 0; the two methods below do the
    /// same.
    /// </summary>
    public static int GetTotalLevelPerChapter(GameMode mode)
    {
        int result = 0;
        try
        {
            result = totalLevelPerChapterList[(int)mode];
        }
        catch
        {
            result = 0;
        }
        return result;
    }

    public static int GetTotalLevel(GameMode mode)
    {
        int result = 0;
        try
        {
            result = totalLevelList[(int)mode];
        }
        catch
        {
            result = 0;
        }
        return result;
    }

    public static int GetTotalChapter(GameMode mode)
    {
        int result = 0;
        try
        {
            result = totalChapterList[(int)mode];
        }
        catch
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Normal mode indexes by chapter, while other listed modes use their fixed slots. Any mode not
    /// listed, such as ocean, falls back to slot 0.
    /// </summary>
    public Color GetBackGroundColor(int chapter, GameMode mode)
    {
        if (mode.Equals(GameMode.normal))
        {
            return backGroundColors[chapter];
        }
        if (mode.Equals(GameMode.hardest))
        {
            return backGroundColors[hardestModeID];
        }
        if (mode.Equals(GameMode.challenge))
        {
            return backGroundColors[dailyModeID];
        }
        if (mode.Equals(GameMode.halloween))
        {
            return backGroundColors[halloweenModeID];
        }
        if (mode.Equals(GameMode.christmas))
        {
            return backGroundColors[christmasID];
        }
        return backGroundColors[0];
    }

    public Color GetThemeColor(GameMode mode)
    {
        // The chapter only matters for normal mode, where this uses chapter 0.
        return GetThemeColor(0, mode);
    }

    public Color GetThemeColor(int chapter, GameMode mode)
    {
        if (mode.Equals(GameMode.normal))
        {
            return themeMaterials[chapter].color;
        }
        if (mode.Equals(GameMode.hardest))
        {
            return themeMaterials[hardestModeID].color;
        }
        if (mode.Equals(GameMode.challenge))
        {
            return themeMaterials[dailyModeID].color;
        }
        if (mode.Equals(GameMode.halloween))
        {
            return themeMaterials[halloweenModeID].color;
        }
        if (mode.Equals(GameMode.christmas))
        {
            return themeMaterials[christmasID].color;
        }
        return themeMaterials[0].color;
    }

    public void SetUpPlayerPassedData(string value)
    {
        Debug.Log("DONE SETTING Data");
        hardestPlayerPassedTotal = GetValue(value, json);
    }

    public void SetUpPlayerPassedDataDaily(string value)
    {
        Debug.Log("DONE SETTING Data");
        // This parses with the daily default json_daily as its fallback.
        dailyPlayerPassedTotal = GetValue(value, json_daily);
    }

    /// <summary>
    /// Parses a JSON array into strings. On failure it retries once, passing the default as both
    /// arguments. If the default fails too, the arguments are equal, so no further retry happens
    /// and an empty list is returned.
    /// </summary>
    public static List<string> GetValue(string json, string defaultValue)
    {
        List<string> result = new List<string>();
        try
        {
            JsonData data = JsonMapper.ToObject(json);
            for (int i = 0; i < data.Count; i++)
            {
                result.Add(data[i].ToString());
            }
        }
        catch (Exception e)
        {
            Debug.Log("LOI DOC JSON: " + e.ToString());
            if (!defaultValue.Equals(json))
            {
                return GetValue(defaultValue, defaultValue);
            }
        }
        return result;
    }

    public static int GetHardestLevelModeUnlockedLevel(int id)
    {
        try
        {
            // A missing index gives 10000, which keeps ChapterLockPanel.Check locked for any count
            // below that.
            return hardestModeUnlockedLevels[id];
        }
        catch
        {
            return 10000;
        }
    }

    public static void SetHardestLevelModeUnlockedLevel(int id, int value)
    {
        // The id must already exist in the list, since the indexer does not grow it.
        hardestModeUnlockedLevels[id] = value;
    }

    public static void SetHardestLevelModeUnlockedLevel(List<string> values)
    {
        hardestModeUnlockedLevels.Clear();
        for (int i = 0; i < values.Count; i++)
        {
            // int.Parse throws on a non-numeric entry, leaving the entries added so far.
            hardestModeUnlockedLevels.Add(int.Parse(values[i]));
        }
    }

    public static string GetStoreLink()
    {
        return storeLink;
    }
}
