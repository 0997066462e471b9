/*
 * Shows a message with its title and button caption: SetUp writes the three texts and Active shows
 * the panel, which stays up until Deactive hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessagePanel : MonoBehaviour
{
    [SerializeField] private Text messageText;
    [SerializeField] private Text titleText;
    [SerializeField] private Text buttonText;

    public void SetUp(string message, string title, string button)
    {
        messageText.text = message;
        titleText.text = title;
        buttonText.text = button;
    }

    public void Active()
    {
        gameObject.active = true;
    }

    /// <summary>
    /// The panel's button; Controller.WaitForMessage waits for this.
    /// </summary>
    public void Deactive()
    {
        gameObject.active = false;
    }
}
