/*
 * Plays clips as one-shots on a single AudioSource, so overlapping sounds mix instead of cutting
 * each other off.
 */
using UnityEngine;

/// <summary>
/// Проигрывает звуки игры
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    [Header("References")]
    [SerializeField] private AudioSource source;

    [Header("Audio")]
    [SerializeField] private AudioClip snowDestroyAudio;

    public void Play(AudioClip clip)
    {
        source.PlayOneShot(clip);
    }

    /// <summary>
    /// Разрушен снег
    /// </summary>
    public void OnSnowDestroy()
    {
        Play(snowDestroyAudio);
    }
}
