/*
 * Plays the firework particles on request through Instance, which is set when its object awakes.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public static EffectManager Instance;

    [SerializeField]
    private ParticleSystem fireWork;

    private void Awake()
    {
        Instance = this;
    }

    public void FireWork()
    {
        fireWork.Play();
    }
}
