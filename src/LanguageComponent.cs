using UnityEngine;
using UnityEngine.UI;

public class LanguageComponent : MonoBehaviour
{
    Text text;


    void Start()
    {

    }


    /// <summary>
    /// Replaces the shown string outright; nothing here translates or formats it.
    /// </summary>
    public void Change(string text)
    {
        this.text.text = text;
    }
}
