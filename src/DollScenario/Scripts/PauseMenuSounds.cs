/*
 * Links the pause menu's music and effects sliders to SoundManager's global volumes and to
 * PlayerPrefs. Start loads the saved values into the sliders and applies them, and each slider
 * callback writes its value to SoundManager and saves it. It also plays click sounds, either
 * through its own AudioSource at the effects volume or through SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using EazyTools.SoundManager;

public class PauseMenuSounds : MonoBehaviour
{

    public AudioClip buttonClick;
    public Slider musicSlider;
    public Slider sfxSlider;
    public AudioSource ClickSource;

    // Use this for initialization
    void Start()
    {
        // GetFloat returns 0 for a key never saved, so on a first run both volumes start at zero
        // unless the slider minimum is higher.
        musicSlider.value = PlayerPrefs.GetFloat("MusicVolume");
        sfxSlider.value = PlayerPrefs.GetFloat("SFXVolume");

        MusicVolume();
        SFXVolume();
    }

    public void PauseMenuButtonSound()
    {
        ClickSource.volume = SoundManager.globalSoundsVolume;
        ClickSource.Play();
    }

    public void EndMusic()
    {
        SoundManager.StopAllMusic();
    }

    public void ButtonClickSound()
    {
        SoundManager.PlaySound(buttonClick);
    }

    public void MusicVolume()
    {
        SoundManager.globalMusicVolume = musicSlider.value;
        PlayerPrefs.SetFloat("MusicVolume", SoundManager.globalMusicVolume);
        SoundManager.UpdateMusicVolume();
    }

    public void SFXVolume()
    {
        SoundManager.globalSoundsVolume = sfxSlider.value;
        // One slider sets both the ordinary and the UI sound volumes.
        SoundManager.globalUISoundsVolume = sfxSlider.value;
        PlayerPrefs.SetFloat("SFXVolume", SoundManager.globalSoundsVolume);
        SoundManager.UpdateSoundVolume();
    }

    IEnumerator TimeScale()
    {
        yield return new WaitForSeconds(0.0001f);
        Time.timeScale = 0;
    }
}
