/*
 * Runs the intro as four timed paragraphs shown through a Dialogue component, then fades out and
 * loads the next scene. The counter i tracks the paragraph on screen. Each paragraph starts its
 * own auto-advance timer, and pressing Interact or A advances at once. Next stops every running
 * coroutine before moving on, so a press cancels the pending timer.
 */
using System.Collections;
using System.Collections.Generic;
using EazyTools.SoundManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroDialogue : MonoBehaviour
{
    Dialogue dialogue;
    #region paragraphs
    public string p1 = "The year is 1992, in a quiet and peaceful town in England named White Hill. A grime and dark mystery lies within this town however, more specifically with the mysteious murder of the Smiths family. A few years have gone by since the tragedy and numerous investigations have taken place inside the residence.";
    public string p2 = "Father, Mother and son were found dead, each met with a gruesome fate, it wasn’t pretty. Their daughter however, Ellen, was never found. After weeks the body of the little girl was still lost and people assumed the worst, until recently.\n";
    public string p3 = "Reports of a silhouette of a little girl standing behind the windows of the house came in and the investigation was reopened. The police, skeptical about these reports, weren’t eager on entering the house again. The task was passed to James, an eager inspector ready to find some answers.\n";
    public string p4 = "The task was passed to James, an eager inspector ready to find some answers. He went to the house, walked in, everything was dark and…";
    #endregion
    /// <summary>
    /// Index of the paragraph on screen, from 1 to 4; at 5 the scene change has begun and input is
    /// ignored.
    /// </summary>
    int i = 1;

    [SerializeField] private Image fadeBG;

    private void Start()
    {
        SoundManager.PlayMusic(music, SoundManager.globalMusicVolume, true, false, 4, 4);
        dialogue = GetComponent<Dialogue>();
        FirstParagraph();
    }

    private void Update()
    {
        // The i < 5 guard ignores presses once Next has passed the fourth paragraph, so
        // GoToLevelOne is not started again.
        if ((Input.GetButtonDown("Interact") || Input.GetButtonDown("A")) && i < 5)
        {

            StartCoroutine(WaitTillNext(0));
        }
    }

    IEnumerator WaitTillNext(float x)
    {
        // With x of 0 this still yields, so a press advances on a later frame; the skip prompt
        // appears on the first advance.
        yield return new WaitForSeconds(x);
        skipText.gameObject.SetActive(true);
        Next();
    }

    public void Next()
    {
        // Cancels the previous paragraph's timer; without this a stale timer could skip the new
        // paragraph early.
        StopAllCoroutines();
        i++;

        if (i == 2)
            SecondParagraph();
        else if (i == 3)
            ThirdParagraph();
        else if (i == 4)
            FourthParagraph();
        else
        {
            StartCoroutine(GoToLevelOne(1f));
        }
    }

    void FirstParagraph()
    {
        dialogue.ShowText(p1, DialougeType.None);
        // Each paragraph sets its own auto-advance delay in seconds: 30, 40, 20, then 12 for the
        // last.
        StartCoroutine(WaitTillNext(30));
    }

    void SecondParagraph()
    {
        dialogue.ShowText(p2, DialougeType.None);
        StartCoroutine(WaitTillNext(40));
    }

    void ThirdParagraph()
    {
        dialogue.ShowText(p3, DialougeType.None);
        StartCoroutine(WaitTillNext(20));
    }
    void FourthParagraph()
    {
        dialogue.ShowText(p4, DialougeType.None);
        StartCoroutine(WaitTillNext(12));
    }

    IEnumerator GoToLevelOne(float x = 0)
    {
        yield return new WaitForSeconds(x);
        fadeBG.GetComponent<Animator>().Play("FadeIn");
        // Gives the fade 0.5 s to play before the next scene loads.
        yield return new WaitForSeconds(0.5f);
        Debug.Log("SSSSSSSS");
        SceneLoader.LoadNextScene();
    }


    public void Next_Text()
    {
        Next();
    }

    [SerializeField] private TMPro.TextMeshPro skipText;
    public AudioClip music;
}
