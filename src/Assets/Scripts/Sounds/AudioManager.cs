/*
 * Plays sound effects through one AudioSource. The static soundInstance finds the scene's
 * AudioManager on first use and caches it. Each PlaySFX swaps the clip, which cuts off any sound
 * still playing.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource audioSource;
    private static AudioManager instance;

    public static AudioManager soundInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<AudioManager>();
            }
            return instance;
        }
    }

    public void PlaySFX(AudioClip audioClip)
    {
        audioSource.clip = audioClip;
        audioSource.Play();
    }
}
