/*
 * Starts the level's looping background music and plays an ambient clip every 40 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EazyTools.SoundManager;

public class Level1SoundLibrary : MonoBehaviour
{
    public static Level1SoundLibrary instance;

    [Header("Music")]
    public AudioClip bgMusic;

    [Header("Sounds")]
    public AudioClip environment_random;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        SoundManager.PlayMusic(bgMusic, SoundManager.globalMusicVolume, true, false, 2f, 2f);

        StartCoroutine(RepeatingSound(environment_random, 40));
    }

    void CheckMusic()
    {
        if(!SoundManager.HasMusic("001"))
        {
            SoundManager.PlayMusic(bgMusic, SoundManager.globalMusicVolume, true, true, 2f, 2f);
        }
    }

    #region Coroutines
    IEnumerator RepeatingSound(AudioClip c, float delay)
    {
        yield return new WaitForSeconds(delay);
        SoundManager.PlaySound(c);
        // Each run waits, plays the clip and starts a fresh copy of itself, so the repeat never
        // ends until the object's coroutines stop, for example when the object is deactivated.
        StartCoroutine(RepeatingSound(c, delay));
    }
    #endregion
}
