using UnityEngine;

public class GameController : MonoBehaviour, OnBack
{
    public GameUI ui;

    public LevelData selectedLevelData;

    public void Show()
    {
        gameObject.active = true;
        BackButton.Instance.SetUp(this);
    }

    public void Hide()
    {
        gameObject.active = false;
    }

    public void SetUp(LevelData levelData)
    {
        selectedLevelData = levelData;
        ui.levelText.text = "LEVEL " + levelData.level;
    }

    /// <summary>
    /// Clears the level's text only: PrepareMenu still reads selectedLevelData after Clean.
    /// </summary>
    public void Clean()
    {
        ui.levelText.text = string.Empty;
    }

    public void CheckAd()
    {
        if (PrefInfo.IsUsingAd())
        {
            AdManager.ShowInterstitial();
        }
    }

    /// <summary>
    /// Counts the tries of this level; from the third try on a hint is offered.
    /// </summary>
    public void CheckStuck()
    {
        string key = "Tries_" + PrefInfo.modeName[(int)selectedLevelData.mode] + "_" + selectedLevelData.level;
        int tries = PlayerPrefs.GetInt(key) + 1;
        PlayerPrefs.SetInt(key, tries);
        if (tries >= 3)
        {
            Controller.Instance.presentBox.SetUp(1);
        }
    }

    public void OnBack()
    {
        Controller.Instance.PrepareMenu();
        BackButton.Instance.Done();
    }
}
