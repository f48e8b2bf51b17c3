/*
 * Opens and closes a puzzle board behind a fade, and turns the emblem into a pickup once the
 * puzzle is solved. An Interact press while the player can interact and the puzzle is unsolved
 * either starts OpenPuzzleDelay or, if the board is up and closable, starts PuzzleCloseDelay. Each
 * transition plays PuzzleFadeIn to cover the swap and PuzzleFadeOut to reveal it. It also freezes
 * or releases the player and switches between the normal camera root and the board. OnPuzzleSolved
 * closes the board and runs EmblemSolvedTextDelay, which shows the item text, notifies
 * GooRoomScenario and picks the item up.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;
using System.Collections;

public class EmblemPuzzleTrigger : Item
{
    [Header("Drag prefab PUZZLE FADE CANVAS")]
    public GameObject FadeScreen;
    private Animator Anim;

    [Header("Drag Prefab PUZZLE BOARD CAMERA")]
    public GameObject PuzzleObject;

    [Header("Drag Texture for Cursor")]
    public Texture2D cursorTexture;
    [Header("Drag the object/prefab GOO Room Manger")]
    public GameObject GooRoomManager;
    public CursorMode cursorMode = CursorMode.Auto;
    private Vector2 hotSpot = Vector2.zero;

    /// <summary>
    /// Set only two seconds after the board appears and cleared as closing starts, so repeated
    /// presses cannot start a second close mid-fade.
    /// </summary>
    bool CanClose;

    public GameObject CameraRoot;

    public GameObject balloon;
    public GameObject BallonTextTrigger;

    public Puzzle_Solver Puzzle_Solver_Script;



    private void Awake()
    {
        // Both start hidden; an active FadeScreen later marks a transition as running.
        PuzzleObject.gameObject.SetActive(false);
        FadeScreen.gameObject.SetActive(false);
        Anim = FadeScreen.GetComponent<Animator>();
    }

    void Update()
    {
        if (Input.GetButtonDown("Interact") || Input.GetButtonDown("A"))
        {
            if (canInteract == true)
            {
                if(Puzzle_Solver_Script.Completed == false)
                {
                    if(PuzzleObject.activeInHierarchy)
                    {
                        if (CanClose)
                        {
                            Anim.Play("PuzzleFadeIn");
                            CanClose = false;
                            StartCoroutine("PuzzleCloseDelay");
                        }
                    }
                    else if (!FadeScreen.activeSelf)
                    {
                        FadeScreen.gameObject.SetActive(true);
                        Anim.Play("PuzzleFadeIn");
                        StartCoroutine("OpenPuzzleDelay");
                    }
                }
            }
        }
    }

    IEnumerator OpenPuzzleDelay()
    {
        // The player stays frozen until the end of PuzzleCloseDelay restores movement and the
        // flashlight.
        PlayerController.instance.ZeroVelocity(false);
        PlayerController.instance.canMove = false;
        PlayerController.instance.canEquipFlashlight = false;
        yield return new WaitForSeconds(2);
        PuzzleObject.gameObject.SetActive(true);
        // The regular camera root is off for as long as the board is shown.
        CameraRoot.SetActive(false);
        SetCustomCursor();
        Anim.Play("PuzzleFadeOut");
        yield return new WaitForSeconds(2);
        CanClose = true;
    }

    IEnumerator PuzzleCloseDelay()
    {
        // Waits out the fade-in before swapping the views back.
        yield return new WaitForSeconds(2);
        PuzzleObject.gameObject.SetActive(false);
        CameraRoot.SetActive(true);
        Anim.Play("PuzzleFadeOut");
        yield return new WaitForSeconds(1.5f);
        PlayerController.instance.canMove = true;
        PlayerController.instance.canEquipFlashlight = true;
        FadeScreen.gameObject.SetActive(false);
        SetDefaultCursor();
    }

    void SetCustomCursor()
    {
        Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
    }

    void SetDefaultCursor()
    {
        Cursor.SetCursor(null, hotSpot, cursorMode);
    }

    /// <summary>
    /// Closes the board exactly as a player press would and runs the reward sequence alongside it.
    /// </summary>
    public void OnPuzzleSolved()
    {
        Anim.Play("PuzzleFadeIn");
        CanClose = false;
        StartCoroutine("PuzzleCloseDelay");
        StartCoroutine(EmblemSolvedTextDelay());
    }


    IEnumerator EmblemSolvedTextDelay ()
    {
        SetDefaultCursor();
        // The sprite stays hidden through the close fade and the text, then reappears as a Usable
        // item just before pickup.
        GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(3);
        if (itemText.Length > 0) { Dialogue.instance.ShowText(itemText, DialougeType.None); }
        // Triggers the screams and bloody-eye animation in the room manager.
        GooRoomManager.GetComponent<GooRoomScenario>().OnPuzzleSolved();
        yield return new WaitForSeconds(2);
        GetComponent<SpriteRenderer>().enabled = true;
        type = ItemType.Usable;
        balloon.SetActive(true);
        BallonTextTrigger.SetActive(true);
        PickUpItem();
    }
}
