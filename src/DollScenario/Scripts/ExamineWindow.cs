/*
 * Shows an item's text and picture in a window and freezes player movement until it is closed with
 * Interact or A. For 0.5 s after opening, the window cannot be closed, so the same press does not
 * close it at once. Closing plays the hide animation and, after 0.5 s, restores movement and calls
 * AfterExamination on the examined object if it has a ScenarioTrigger.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TMPro;

public class ExamineWindow : MonoBehaviour
{
    public static ExamineWindow instance;
    public Image contentImage;
    public TextMeshProUGUI contentText;
    public TextMeshProUGUI closeText;

    Animator windowAnim;

    public GameObject examinedObject;

    public bool windowOn = false;

    [SerializeField]
    public bool canClose = false;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        windowAnim = GetComponent<Animator>();
    }

    public void ApplyText(string txt, GameObject item, Sprite img, string closeTxt = "Click 'E' to exit")
    {
        StartCoroutine(CanCloseDelay());
        examinedObject = item;
        PlayerController.instance.canMove = false;
        contentText.text = txt;
        closeText.text = closeTxt;
        contentImage.sprite = img;
        windowAnim.Play("Show");
        windowOn = true;
    }

    IEnumerator CanCloseDelay()
    {
        canClose = false;
        yield return new WaitForSeconds(0.5f);
        canClose = true;
    }

    IEnumerator CloseWindw()
    {
        // canClose goes false first so that repeated presses during the hide start no second
        // close. It turns true again only from a later ApplyText or from the drag script.
        canClose = false;
        windowAnim.Play("Hide");
        yield return new WaitForSeconds(0.5f);
        windowOn = false;
        PlayerController.instance.canMove = true;
        if (examinedObject.GetComponent<ScenarioTrigger>())
        {
            examinedObject.GetComponent<ScenarioTrigger>().AfterExamination();
        }
        examinedObject = null;
    }

    void Update()
    {
        if (Input.GetButtonDown("Interact") || Input.GetButtonDown("A"))
        {
            CloseExamineWindow();
        }
    }

    public void CloseExamineWindow()
    {
        if (canClose)
        {
            if (windowOn)
            {
                StartCoroutine(CloseWindw());
            }
        }
    }
}
