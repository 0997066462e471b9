/*
 * Collects the label of each holder child's first child into languages at Start. Select passes the
 * index to LanguageManager, so it must match each component's translations order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LanguagePicker : MonoBehaviour
{
    [SerializeField]
    private List<string> languages;

    [SerializeField]
    private Transform holder;
    void Start()
    {
        foreach (Transform child in holder)
        {
            languages.Add(child.GetChild(0).GetComponent<Text>().text);
        }
    }

    public void Select(int index)
    {
        LanguageManager.Instance.SetLanguage(index);
    }

}
