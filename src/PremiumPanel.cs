/*
 * Shows or hides the premium panel through its object's active flag.
 */
using UnityEngine;

public class PremiumPanel : MonoBehaviour
{
    public void Active()
    {
        gameObject.active = true;
    }

    public void Deactive()
    {
        gameObject.active = false;
    }
}
