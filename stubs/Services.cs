// Stand-ins for the outside services the game calls, which can't be had here: the analytics
// services (FireBaseManager, FacebookManager) print each event; the app store (MasterControl)
// opens the store page and answers prices from the list the host gave it, and nothing can be bought;
// the ad network (AdManager) prints that an ad is shown; the cloud save server (CloudServer) keeps
// each account's save in memory.
using System.Collections.Generic;
using UnityEngine;

public class FireBaseManager
{
    public static readonly FireBaseManager Instance = new FireBaseManager();

    public void LogLevel(int level, GameMode mode) => Debug.Log("FIREBASE level " + mode + " " + level);

    public void LogPressPremiumBanner() => Debug.Log("FIREBASE press premium banner");
}

public class FacebookManager
{
    public static readonly FacebookManager Instance = new FacebookManager();

    public void LogLevel(int level, GameMode mode) => Debug.Log("FACEBOOK level " + mode + " " + level);
}

public class MasterControl
{
    public static readonly MasterControl Instance = new MasterControl();
    /// <summary>The store's prices by item id, as the host gave them.</summary>
    public readonly Dictionary<int, decimal> prices = new Dictionary<int, decimal>();

    public void ToStore() => Application.OpenURL(Controller.GetStoreLink());

    public decimal GetItemPrice(int id) => prices[id];

    public string GetPrice(int id) => "$" + prices[id].ToString(System.Globalization.CultureInfo.InvariantCulture);
}

public static class AdManager
{
    public static void ShowInterstitial() => Debug.Log("AD interstitial shown");
}

public class CloudServer
{
    public static readonly CloudServer Instance = new CloudServer();
    readonly Dictionary<string, string> saves = new Dictionary<string, string>();

    public void Save(string id, string data)
    {
        saves[id] = data;
        Debug.Log("CLOUD saved " + id + ": " + data);
    }

    public string Load(string id) => saves.TryGetValue(id, out string data) ? data : null;
}
