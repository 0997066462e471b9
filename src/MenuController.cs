using System;
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour, OnBack
{
    public static MenuController Instance;

    public GameMode currentSelectedMode;
    public int currentChapter;

    [SerializeField] private Text chapterText;
    [SerializeField] private ChapterLockPanel chapterLockPanel;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The menu is the bottom listener of the back button; its name holds "Menu", so it is never popped.
    /// </summary>
    public void Show()
    {
        gameObject.active = true;
        BackButton.Instance.SetUp(this);
    }

    public void Hide()
    {
        gameObject.active = false;
    }

    public void Clean()
    {
        foreach (ICleanable cleanable in GetComponentsInChildren<ICleanable>(true))
        {
            cleanable.Clean();
        }
    }

    public void SetUp()
    {
        chapterText.text = Controller.chapterNames[(int)currentSelectedMode] + " " + (currentChapter + 1);
        if (currentSelectedMode.Equals(GameMode.hardest))
        {
            chapterLockPanel.SetUp(currentChapter, currentSelectedMode);
            chapterLockPanel.NormalModeButton(true);
            chapterLockPanel.Check(PrefInfo.GetTotalUnlockedLevel(GameMode.normal));
        }
        else
        {
            chapterLockPanel.Deactive();
        }
    }

    /// <summary>
    /// The mode tab and chapter page.
    /// </summary>
    public void Select(GameMode mode, int chapter)
    {
        currentSelectedMode = mode;
        currentChapter = chapter;
        SetUp();
    }

    public void HotStart()
    {
        currentSelectedMode = GameMode.normal;
        Controller.Instance.PrepareMenu(true);
    }

    /// <summary>
    /// Moves to the chapter that holds the player's next level, capped at the mode's last chapter.
    /// </summary>
    public void ToCurrent()
    {
        int chapter = PrefInfo.GetTotalUnlockedLevel(currentSelectedMode) / Controller.GetTotalLevelPerChapter(currentSelectedMode);
        currentChapter = Math.Min(chapter, Controller.GetTotalChapter(currentSelectedMode) - 1);
        SetUp();
    }

    public void OnBack()
    {
        Application.Quit();
    }
}
