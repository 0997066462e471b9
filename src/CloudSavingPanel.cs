/*
 * Shows a cloud save popup for one account. SetUp stores the id and user name and then opens the
 * panel, and RetrieveData and SaveData pass those same values to CloudSavingController. Opening
 * registers the panel with BackButton and Deactive releases it, so the two calls stay paired.
 */
using UnityEngine;

public class CloudSavingPanel : MonoBehaviour, OnBack
{
    private string currentId;
    private string currentUserName;

    private void Start()
    {
    }

    public void SetUp(string id, string userName)
    {
        currentId = id;
        currentUserName = userName;
        Active();
    }

    public void Deactive()
    {
        BackButton.Instance.Done();
        gameObject.active = false;
    }

    public void Active()
    {
        BackButton.Instance.SetUp(this);
        SoundManager.Instance.PlaySFX(SFX.popUpOpen, 1f);
        gameObject.active = true;
    }

    public void Back()
    {
        // Only starts the close animation; the panel is not hidden here.
        GetComponent<Animator>().SetTrigger("Close");
        SoundManager.Instance.PlaySFX(SFX.popUpClose, 1f);
    }

    public void OnBack()
    {
        Back();
    }

    public void Close()
    {
        SoundManager.Instance.PlaySFX(SFX.clickSFX, 1f);
        Back();
        // Runs after Back has already triggered the close animation, so the click sound, the
        // animation and the back-stack update happen in that order.
        BackButton.Instance.Back(false);
    }

    public void RetrieveData()
    {
        CloudSavingController.Instance.RetrieveFromCloud(currentId, currentUserName);
        Debug.Log("OK RETRIEVING! ");
    }

    public void SaveData()
    {
        CloudSavingController.Instance.SaveToCloud(currentId, currentUserName);
        Debug.Log("OK SAVING ");
    }
}
