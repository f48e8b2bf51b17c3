/*
 * On first launch, when FirstTime reads as its default 0, sets that flag and stores 0.5 for both
 * volumes. ToMainMenu moves to the next scene.
 */
using UnityEngine;

public class SplashManager : MonoBehaviour
{
    public void ToMainMenu()
    {
        //load scene
        SceneLoader.LoadNextScene();
    }

    private void Start()
    {
        if (PlayerPrefs.GetInt("FirstTime") != 1)
        {
            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.SetFloat("MusicVolume", 0.5f);
            PlayerPrefs.SetFloat("SFXVolume", 0.5f);
        }
    }
}
