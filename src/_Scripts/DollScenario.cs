/*
 * Runs a one-time scripted scare inside the examine window. Standing in this trigger marks the
 * doll as examinable and shows a scratchable mask image. Once the window is open and closable,
 * Update blocks closing, sets a custom cursor and starts Delay. Delay plays footsteps, a match and
 * a fall in sequence, then swaps the sitting doll for the fallen one, shows the candle, animates
 * the clock and turns off the lights. An Interact press while close is true restores the default
 * cursor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EazyTools.SoundManager;
using TMPro;

public class DollScenario : MonoBehaviour
{
    public static DollScenario Instance;

    /// <summary>
    /// True only while the player is inside this trigger.
    /// </summary>
    bool CanExamineThis;
    /// <summary>
    /// One-shot guard: starts true and is cleared at the top of Delay.
    /// </summary>
    bool Examinig;

    public GameObject DollFallen;
    public GameObject DollSitting;
    public GameObject Candle;
    public GameObject GrabdFatherClockAnimated;
    public GameObject GrabdFatherClockIdle;
    public GameObject Lights;

    [Header("Mask Image that needs to be cleaned")]
    public GameObject ScratchAbleImage;

    public AudioClip DollFootSteps;
    public AudioClip LightingUpMatch;
    public AudioClip DollFalling;

    [Header("Drag Texture for Cursor")]
    public Texture2D cursorTexture;
    private CursorMode cursorMode = CursorMode.Auto;
    private Vector2 hotSpot = Vector2.zero;

    public bool close = false;

    private void Awake()
    {
        Instance = this;
    }
    private void Start()
    {
        // Overrides the field's Auto default before any SetCursor call uses it.
        cursorMode = CursorMode.ForceSoftware;
        
        DollFallen.gameObject.SetActive(false);
        DollSitting.gameObject.SetActive(true);
        Candle.gameObject.SetActive(false);

        ScratchAbleImage.SetActive(false);
        Examinig = true;
        // The window starts out not closable, and Update only starts the sequence once canClose
        // has become true.
        ExamineWindow.instance.canClose = false;
    }

    private void Update()
    {
        if (ExamineWindow.instance.windowOn)
        {
            if (ExamineWindow.instance.canClose == true)
            {
                if(Examinig)
                {
                    if (CanExamineThis == true)
                    {
                        // Closing is blocked again while the sequence plays.
                        ExamineWindow.instance.canClose = false;
                        // StartCoroutine runs Delay up to its first yield at once, so Examinig is
                        // already false on the next frame and the sequence is not started twice.
                        StartCoroutine("Delay");
                        Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
                    }
                }
            }
        }

        
        if (Input.GetButtonDown("Interact") || Input.GetButtonDown("A"))
        {
            // Without close set, Interact leaves the custom cursor in place.
            if (close)
            {
                Cursor.SetCursor(null, hotSpot, cursorMode);
            }
        }
    }
    
    IEnumerator Delay ()
    {
        Examinig = false;
        Debug.Log("ASDFBGNHGDSASFDGHNG");
        yield return new WaitForSeconds(1);

        
        SoundManager.PlaySound(DollFootSteps);
        // Each wait is the previous clip's length plus 0.5 s, so the sounds play back to back with
        // a short gap; a 2 s footstep clip gives 2.5 s before the match.
        yield return new WaitForSeconds(DollFootSteps.length + 0.5f);
        SoundManager.PlaySound(LightingUpMatch);
        yield return new WaitForSeconds(LightingUpMatch.length + 0.5f);
        SoundManager.PlaySound(DollFalling);
        yield return new WaitForSeconds(2);

        DollFallen.gameObject.SetActive(true);
        DollSitting.gameObject.SetActive(false);
        Candle.gameObject.SetActive(true);
        GrabdFatherClockIdle.SetActive(false);
        GrabdFatherClockAnimated.SetActive(true);
        Lights.gameObject.SetActive(false);

    }

    void OnTriggerEnter2D(Collider2D obj)
    {
        if(obj.tag == "Player")
        {
            CanExamineThis = true;
            // The mask image is visible only while the player stands in the trigger.
            ScratchAbleImage.SetActive(true);
        }
    }

    void OnTriggerExit2D(Collider2D obj)
    {
        if(obj.tag == "Player")
        {
            CanExamineThis = false;
            ScratchAbleImage.SetActive(false);
        }
    }

    /// <summary>
    /// Only rewrites the window's close prompt; canClose is left as it is.
    /// </summary>
    public void CanExit()
    {
        ExamineWindow.instance.closeText.text = "Press 'E' to close";
    }
}

//if player hasn't done examination
//=> if player presses inspect => after 1 sec, character moves => after match burns 
//=> doll, candle gets activated and foreground gets destroyed like light wind blowing

//if player has done examination
//normal inspect window is just shown
