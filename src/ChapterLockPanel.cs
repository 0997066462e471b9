/*
 * Gates a chapter behind a normal-mode level threshold. SetUp stores the phase and writes that
 * threshold into the message, and Check compares the player's unlocked normal-mode count against
 * the same threshold to show or hide the panel. SetUp has to run before Check, because Check reads
 * the stored phase.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterLockPanel : MonoBehaviour, ICleanable
{
    [SerializeField] private Text text;
    [SerializeField] private GameObject normalModeBtn;
    private int phase;

    private void Start()
    {
    }

    public void SetUp(int phase, GameMode mode)
    {
        this.phase = phase;
        text.text = "complete <size=20><color=#FFD400>LEVEL " + Controller.GetHardestLevelModeUnlockedLevel(phase) + "</color></size>\nin normal mode\nto unlock this chapter";
    }

    public void NormalModeButton(bool active)
    {
        normalModeBtn.active = active;
    }

    public void Active()
    {
        gameObject.active = true;
    }

    public void Deactive()
    {
        gameObject.active = false;
    }

    public void ToNormal()
    {
        MenuController.Instance.HotStart();
        MenuController.Instance.ToCurrent();
    }

    public bool Check(int totalNormalLevelUnlocked)
    {
        // The threshold comes from Controller's per-phase list, and an out-of-range phase yields
        // 10000, so the panel stays active. For example, with a threshold of 30, a count of 30
        // hides the panel and returns false, while a count of 29 shows it and returns true.
        if (totalNormalLevelUnlocked >= Controller.GetHardestLevelModeUnlockedLevel(phase))
        {
            Deactive();
            return false;
        }
        else
        {
            Active();
            return true;
        }
    }

    public void Clean()
    {
    }
}
