/*
 * Shows this object only while PrefInfo.IsUsingAd is true, rechecked at Start and on each Clean
 * call; LogPress reports a banner press.
 */
using UnityEngine;

public class AdsPlacement : MonoBehaviour, ICleanable
{

    public void Clean()
    {
        if (PrefInfo.IsUsingAd())
        {
            gameObject.active = true;
        }
        else
        {
            gameObject.active = false;
        }
    }

    public void LogPress()
    {
        FireBaseManager.Instance.LogPressPremiumBanner();
    }
    void Start()
    {
        Clean();
    }
}
