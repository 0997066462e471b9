/*
 * Wobbles the object around its starting z angle by up to 4 degrees, advancing the sine phase by
 * 0.1 per frame rather than per second.
 */
using UnityEngine;

public class SaleTag : MonoBehaviour
{
    Transform _transform;

    Vector3 angle;

    float defaultAngle;
    float value = 0;
    void Start()
    {
        _transform = transform;
        angle = new Vector3(0, 0, 0);
        defaultAngle = _transform.localEulerAngles.z;
    }

    void Update()
    {
        angle.z = Mathf.Sin(value) * 4 + defaultAngle;
        _transform.localEulerAngles = angle;
        value += 0.1f;
    }
}
