/*
 * Cycles through a list of animated credit panels while the object is enabled. Each panel is
 * shown, held for TimeDelay seconds, played out with its "Hide" state and deactivated, and then
 * the next one starts, wrapping back to the first. HideCredits plays out whichever panel is
 * current.
 */
using UnityEngine;
using System.Collections;

public class Credits_Menu : MonoBehaviour
{
    public Animator[] CreditObjects;
    public float TimeDelay;
    int count = 0;

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        // The loop starts at 1, so the first panel keeps its scene state, and the coroutine
        // activates it anyway.
        for (int i = 1; i < CreditObjects.Length; i++)
        {
            CreditObjects[i].gameObject.SetActive(false);
        }
        count = 0;
        StartCoroutine(delay());
    }

    IEnumerator delay()
    {
        CreditObjects[count].gameObject.SetActive(true);
        yield return new WaitForSeconds(TimeDelay);
        CreditObjects[count].Play("Hide");
        // The wait is the length the Animator reports just after Play, plus 0.3 s of slack.
        yield return new WaitForSeconds(CreditObjects[count].GetCurrentAnimatorStateInfo(0).length + 0.3f);
        CreditObjects[count].gameObject.SetActive(false);
        count++;
        // With three panels, count goes 0, 1, 2 and then back to 0, so the cycle runs for as long
        // as the object stays enabled.
        if(count == (CreditObjects.Length))
        {
            count = 0;
        }
        StartCoroutine(delay());
    }

    public void HideCredits()
    {
        StartCoroutine(HideMenu());
    }

    IEnumerator HideMenu()
    {
        CreditObjects[count].Play("Hide");
        yield return new WaitForSeconds(CreditObjects[count].GetCurrentAnimatorStateInfo(0).length -0.1f);
        CreditObjects[count].gameObject.SetActive(false);
    }
}
