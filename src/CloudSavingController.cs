/*
 * Copies each mode's total unlocked level between PlayerPrefs and CloudServer under an account id:
 * SaveToCloud stores them as one JSON object keyed by mode name, such as {"normal":40,...}, and
 * RetrieveFromCloud writes them back and rebuilds the menu through Controller.PrepareMenu(true).
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Saves the player's progress (each mode's total unlocked level) as JSON on the cloud server.
/// </summary>
public class CloudSavingController : MonoBehaviour
{
    public static CloudSavingController Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void SaveToCloud(string id, string userName)
    {
        Dictionary<string, int> progress = new Dictionary<string, int>();
        for (int modeInt = 0; modeInt < Controller.TOTAL_MODE; modeInt++)
        {
            progress[PrefInfo.modeName[modeInt]] = PrefInfo.GetTotalUnlockedLevel((GameMode)modeInt);
        }
        CloudServer.Instance.Save(id, JsonMapper.ToJson(progress));
    }

    public void RetrieveFromCloud(string id, string userName)
    {
        string save = CloudServer.Instance.Load(id);
        // With no save for the id, preferences and menu stay as they are; userName only appears in
        // this log line.
        if (save == null)
        {
            Debug.Log("NO CLOUD SAVE FOR " + userName + " (" + id + ")");
            return;
        }
        Dictionary<string, int> progress = JsonMapper.ToObject<Dictionary<string, int>>(save);
        for (int modeInt = 0; modeInt < Controller.TOTAL_MODE; modeInt++)
        {
            // Every mode's key must be in the save; a missing one throws KeyNotFoundException
            // after the modes before it were already written.
            PrefInfo.SetTotalUnlockedLevel(progress[PrefInfo.modeName[modeInt]], (GameMode)modeInt);
        }
        Controller.Instance.PrepareMenu(true);
    }
}
