/*
 * Singleton set at Start that switches language by giving each listed LanguageComponent its
 * translation at the chosen index.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    public static LanguageManager Instance;

    [SerializeField]
    private LanguageComponent[] components;
    void Start()
    {
        Instance = this;

    }


    public void SetLanguage(int id)
    {
        for (int i = 0; i < components.Length; i++)
        {
            components[i].Change(components[i].translations[id]);
        }

    }
}
