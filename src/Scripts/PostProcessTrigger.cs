/*
 * A fifth of a second after ChangePostProcessing is called, swaps the main camera's
 * post-processing profile and can switch the background music. The enum maps in declaration order
 * to indices 0 to 4 of SwapPostProcessProfile's Profiles array, so that array must hold at least
 * five entries.
 */
using EazyTools.SoundManager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;

public class PostProcessTrigger : MonoBehaviour
{
    GameObject MainCam;

    SwapPostProcessProfile SwapPostProcessScript;

    public enum ProfileName
    {
        BASEMENT,
        HALLWAY,
        STORAGEROOM,
        WOODS,
        PAKOPOST,
    }
    public ProfileName Profile;

    public AudioClip BgSound;
    public AudioClip stopBgSound;
    void Start()
    {
        // The main camera must carry SwapPostProcessProfile before ChangePostProcessing runs.
        SwapPostProcessScript = Camera.main.GetComponent<SwapPostProcessProfile>();
    }

    public void PlayBgSound()
    {
        SoundManager.PlayMusic(BgSound, SoundManager.globalMusicVolume, true, false);
        // BgSound is started at the global music volume before the previous clip is stopped.
        SoundManager.StopMusicAudio(stopBgSound);
    }

    public void ChangePostProcessing()
    {
        StartCoroutine(PostProcessChangeDelay());
    }

    IEnumerator PostProcessChangeDelay()
    {
        yield return new WaitForSeconds(0.2f);

      
        switch (Profile)
        {
            case ProfileName.BASEMENT:
                SwapPostProcessScript.SetProfile(0);
                break;
            case ProfileName.HALLWAY:
                SwapPostProcessScript.SetProfile(1);
                break;
            case ProfileName.STORAGEROOM:
                SwapPostProcessScript.SetProfile(2);
                break;
            case ProfileName.WOODS:
                SwapPostProcessScript.SetProfile(3);
                break;
            case ProfileName.PAKOPOST:
                SwapPostProcessScript.SetProfile(4);
                break;
            default:
                break;
        }
      

        // Music changes only when a BgSound clip is assigned; otherwise only the profile is
        // swapped.
        if (BgSound)
        {
            PlayBgSound();
        }
    }
}
