/*
 * Loads the saved music and effects volumes into the sliders, applies them, and starts the menu
 * music. The volume methods push slider values into SoundManager and save them to PlayerPrefs.
 */
using UnityEngine;
using EazyTools.SoundManager;
using UnityEngine.UI;
public class MainMenuSoundLibrary : MonoBehaviour
{
    public AudioClip music;
    public AudioClip buttonClick;
    public AudioClip MenubuttonClick;
    public Slider musicSlider;
    public Slider sfxSlider;
    // Start is called before the first frame update
    void Start()
    {
        // A missing key reads as 0; SplashManager stores 0.5 on first launch.
        musicSlider.value = PlayerPrefs.GetFloat("MusicVolume");
        sfxSlider.value = PlayerPrefs.GetFloat("SFXVolume");
        // These calls write the values just loaded straight back to PlayerPrefs.
        MusicVolume();
        SFXVolume();

        SoundManager.PlayMusic(music, 1f, true, false, 4, 4);
    }

    public void EndMusic()
    {
        SoundManager.StopAllMusic();
    }

    public void ButtonClickSound()
    {
        SoundManager.PlayUISound(buttonClick);
    }

    public void MenuButtonClickSound()
    {
        SoundManager.PlayUISound(MenubuttonClick);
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
        // One slider drives both game and UI sound volumes, and the value is saved under
        // SFXVolume.
        SoundManager.globalUISoundsVolume = sfxSlider.value;
        PlayerPrefs.SetFloat("SFXVolume", SoundManager.globalSoundsVolume);
        SoundManager.UpdateSoundVolume();
    }

    public void ResetScene()
    {
        SceneLoader.Load("Start_Demo");
    }
}
