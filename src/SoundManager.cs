/*
 * Plays music and effects from one clip array indexed by SFX: PlayMusic swaps the music source's
 * clip and restarts it, PlaySFX fires a one-shot on the second source, and PauseMusic pauses the
 * music. Instance is set when the object awakes.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    [SerializeField]
    private AudioSource musicSource;

    [SerializeField]
    private AudioSource sfxSource;

    /// <summary>
    /// One clip per SFX member, in its order.
    /// </summary>
    [SerializeField]
    private AudioClip[] clips;

    private void Awake()
    {
        Instance = this;
    }

    public void PlayMusic(SFX music)
    {
        musicSource.clip = clips[(int)music];
        musicSource.Play();
    }

    public void PlaySFX(SFX sfx, float volume)
    {
        sfxSource.PlayOneShot(clips[(int)sfx], volume);
    }

    public void PauseMusic()
    {
        musicSource.Pause();
    }
}
