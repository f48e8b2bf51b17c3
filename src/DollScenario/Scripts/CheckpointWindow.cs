/*
 * Shows a checkpoint message window and freezes player movement while it is up. Escape or
 * CloseWindw hides it, deactivates the balloon object that opened it and plays a pop sound.
 */
using UnityEngine;
using TMPro;
using EazyTools.SoundManager;

public class CheckpointWindow : MonoBehaviour
{
    public static CheckpointWindow instance;
    public TextMeshProUGUI content;
    public GameObject currentBalloon;
    public AudioClip balloonPop;

    Animator windowAnim;

    public bool windowOn = false;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        windowAnim = GetComponent<Animator>();
    }

    public void ApplyText(string txt, GameObject balloon)
    {
        // The balloon is stored so that closing can switch it off. CloseWindw uses it, so that
        // call must follow ApplyText.
        currentBalloon = balloon;
        PlayerController.instance.canMove = false;
        content.text = txt;
        windowAnim.Play("Show");
        windowOn = true;
    }

    public void CloseWindw()
    {
        windowOn = false;
        windowAnim.Play("Hide");
        currentBalloon.SetActive(false);
        SoundManager.PlaySound(balloonPop);
        currentBalloon = null;
        PlayerController.instance.canMove = true;
    }

    void Update()
    {
        if(windowOn)
        {
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                CloseWindw();
            }
        }
    }
}
