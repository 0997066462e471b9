/*
 * Passes the saved daily-challenge progress string to Controller when SetUp is called.
 */
using UnityEngine;

public class DailyChallengeManager : MonoBehaviour
{
    public void SetUp()
    {
        Controller.Instance.SetUpPlayerPassedDataDaily(PrefInfo.GetLastPlayerPassedDataDaily());
    }
}
