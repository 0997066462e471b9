using UnityEngine;
using UnityEngine.UI;

public class LanguageComponent : MonoBehaviour
{
    Text text;

    /// <summary>
    /// One text per language, in the picker's order.
    /// </summary>
    public string[] translations;

    void Start()
    {
        text = GetComponent<Text>();
    }


    /// <summary>
    /// Replaces the shown string outright; nothing here translates or formats it.
    /// </summary>
    public void Change(string text)
    {
        // A text whose object has not been shown yet has not run Start.
        if (this.text == null)
        {
            this.text = GetComponent<Text>();
        }
        this.text.text = text;
    }
}
