/*
 * Drives the eye props in a room. Start hides every PakoEyes entry, caches its Animator and
 * SpriteRenderer, then reveals the eyes one at a time every two seconds. OnPuzzleSolved plays a
 * scream and chains BloodyEyes on the first three eyes, then stops the heartbeat. Otherwise the
 * heartbeat plays only while the player is inside this trigger.
 */
using System.Collections;
using UnityEngine;
using EazyTools.SoundManager;

public class GooRoomScenario : MonoBehaviour
{
    int counter;

    public AudioClip ScreamsSound;
    public AudioSource HeartBeat;
    public GameObject[] PakoEyes;
    Animator[] EyesAnimator;
    SpriteRenderer[] EyesSprite;

    // Use this for initialization
    void Start()
    {
        counter = 0 ;
        EyesAnimator = new Animator[PakoEyes.Length];
        EyesSprite = new SpriteRenderer[PakoEyes.Length];

        for(int X = 0; X < PakoEyes.Length; X++)
        {
            PakoEyes[X].SetActive(false);
            EyesAnimator[X] = PakoEyes[X].GetComponent<Animator>();
            EyesSprite[X] = PakoEyes[X].GetComponent<SpriteRenderer>();
        }

        StartCoroutine(StartAnimation());
    }

    IEnumerator StartAnimation()
    {
        if(counter < PakoEyes.Length)
        {
            yield return new WaitForSeconds(2);
            PakoEyes[counter].SetActive(true);
            counter = counter + 1;
            // Chains by starting a fresh coroutine after each reveal; with 4 eyes they appear at
            // 2, 4, 6 and 8 s, and the fifth call ends at once.
            StartCoroutine(StartAnimation());
        }
    }

    public void OnPuzzleSolved()
    {
        Debug.Log("HAHAH");
        SoundManager.PlaySound(ScreamsSound);
        StartCoroutine(DELAY());
    }

    IEnumerator DELAY ()
    {
        // Indexes 0 to 2 directly, so PakoEyes needs at least three entries.
        EyesAnimator[0].Play("BloodyEyes");
        yield return new WaitForSeconds(0.5f);
        EyesAnimator[1].Play("BloodyEyes");
        yield return new WaitForSeconds(0.5f);
        EyesAnimator[2].Play("BloodyEyes");
        yield return new WaitForSeconds(0.2f);
        HeartBeat.Stop();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            HeartBeat.Play();
        }
    }

    void OnTriggerExit2D (Collider2D other)
    {
        if(other.tag == "Player")
        {
            HeartBeat.Stop();
        }
    }
}
