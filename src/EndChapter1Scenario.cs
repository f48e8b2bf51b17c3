/*
 * Plays the chapter-one ending as one timed coroutine. It locks the player and hides the balloon,
 * then starts the paintings' Cry animation with blood and a scream, and shows the title text and
 * finally the thank-you screen. Other scripts reach End through the static instance.
 */
using EazyTools.SoundManager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndChapter1Scenario : MonoBehaviour
{
    public static EndChapter1Scenario instance;
    public Animator paintings;
    public AudioClip screamSfx;
    public GameObject balloon;
    public GameObject theSmithesText;
    public GameObject thankYouScreen;
    public GameObject bloodOnScreen;

    private void Awake()
    {
        instance = this;
    }
    public void End()
    {
        StartCoroutine(EndChapter());
    }
    IEnumerator EndChapter()
    {
        PlayerController.instance.canMove = false;

        balloon.SetActive(false);
        yield return new WaitForSeconds(1f);

        paintings.Play("Cry");
        bloodOnScreen.SetActive(true);

        SoundManager.PlaySound(screamSfx);
        // The 0.1 s wait gives the Animator time to enter Cry, so the state length read next is
        // that clip's length, with 3 s added after it.
        yield return new WaitForSeconds(0.1f);
        Debug.Log(paintings.GetCurrentAnimatorStateInfo(0).length);
        yield return new WaitForSeconds(paintings.GetCurrentAnimatorStateInfo(0).length + 3f);

        theSmithesText.SetActive(true);

        yield return new WaitForSeconds(10f);

        thankYouScreen.SetActive(true);
    }
}
