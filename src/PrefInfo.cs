/*
 * Reads and writes the game's saved values in PlayerPrefs; each per-mode key is a prefix plus the
 * mode's name, such as TotalUnlockedLevel_normal, picked from modeName by the mode's number.
 */
using UnityEngine;

public static class PrefInfo
{
    /// <summary>
    /// One name per GameMode, in order; the per-mode keys end with it.
    /// </summary>
    public static string[] modeName = new string[] { "normal", "hardest", "challenge", "halloween", "ocean", "christmas" };

    /// <summary>
    /// Ads stay in use until a premium purchase stores UsingAd = 0.
    /// </summary>
    public static bool IsUsingAd()
    {
        // An absent key, or one that holds a string, reads as 1.
        return PlayerPrefs.GetInt("UsingAd", 1) != 0;
    }

    public static string GetLastUnlockedLevelsData()
    {
        // Empty when never saved, which is GetString's default.
        return PlayerPrefs.GetString("LastUnlockedLevelsData");
    }

    public static string GetLastPlayerPassedData()
    {
        return PlayerPrefs.GetString("LastPlayerPassedData");
    }

    public static string GetLastPlayerPassedDataDaily()
    {
        return PlayerPrefs.GetString("LastPlayerPassedDataDaily");
    }

    public static int GetTotalUnlockedLevel(GameMode mode)
    {
        // Reads 0 for a mode never saved; a GameMode value past the six names throws
        // IndexOutOfRangeException.
        return PlayerPrefs.GetInt("TotalUnlockedLevel_" + modeName[(int)mode]);
    }

    public static void SetTotalUnlockedLevel(int total, GameMode mode)
    {
        PlayerPrefs.SetInt("TotalUnlockedLevel_" + modeName[(int)mode], total);
    }

    public static int GetTotalFinishedLevel(GameMode mode)
    {
        return PlayerPrefs.GetInt("TotalFinishedLevel_" + modeName[(int)mode]);
    }

    public static void SetSelectedLevel(int level, GameMode mode)
    {
        PlayerPrefs.SetInt("SelectedLevel_" + modeName[(int)mode], level);
    }
}
