/*
 * Shows or hides the in-game screen whose label GameController fills with the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    public Text levelText;

    public void Show()
    {
        gameObject.active = true;
    }

    public void Hide()
    {
        gameObject.active = false;
    }
}
