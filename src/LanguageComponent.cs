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

    }


    /// <summary>
    /// Replaces the shown string outright; nothing here translates or formats it.
    /// </summary>
    public void Change(string text)
    {
        // Taken on first use: Start does not run until the object is first shown.
        if (this.text == null)
        {
            this.text = GetComponent<Text>();
        }
        this.text.text = text;
    }
}
