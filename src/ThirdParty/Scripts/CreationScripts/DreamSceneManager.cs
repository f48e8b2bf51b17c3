/*
 * Opens the dream sequence. It starts a slow fade in Awake, switches the background music, and
 * locks the player for a ten-second lie-down and stand-up sequence before giving control back.
 */
using UnityEngine;
using System.Collections;

public class DreamSceneManager : MonoBehaviour
{
    PlayerController player;
    public Animator FadeScreen;
    public AudioClip BgSound;
    public AudioClip stopBgSound;



    // Use this for initialization
    void Awake ()
    {
       FadeScreen.Play("FadeOutSlow");
    }
	
    void Start()
    {
        PlayBgSound();
        // Start needs an object tagged Player that carries a PlayerController.
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        StartCoroutine(Delay1());
    }

    IEnumerator Delay1()
    {
        player.canMove = false;
        player.PlayAnimation("Laying_Down");
        yield return new WaitForSeconds(5);
        player.PlayAnimation("Stand_Up");
        yield return new WaitForSeconds(5);
        player.canMove = true;
        // When control returns after the two 5-second waits, grounded is also forced to true.
        player.grounded = true;
    }

    public void PlayBgSound()
    {
        EazyTools.SoundManager.SoundManager.PlayMusic(BgSound, EazyTools.SoundManager.SoundManager.globalMusicVolume, true, false);
        EazyTools.SoundManager.SoundManager.StopMusicAudio(stopBgSound);
    }
}
