/*
 * Splits a line of dialogue into pages that fit the text box, then types each page out one
 * character at a time. ShowText clears any running output, CreateWordsArray measures the words
 * into StackContainer pages, and then either ShowTextDelaySingle or the NextStack and
 * ShowTextDelayMultiple pair writes them. The skip and stacks flags are shared with Update, so the
 * Interact or A button only acts once a page is fully written. EndDialogue hides the box and
 * raises DoorText or NormalText according to the type passed to ShowText.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Linq;
using EazyTools.SoundManager;

public class Dialogue : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the last Dialogue to wake.
    /// </summary>
    public static Dialogue instance;

    [Header("Dialogue objects")]
    public GameObject dialogueObject;
    [SerializeField] public TextMeshPro text;
    [SerializeField] public TextMeshProUGUI textUI;

    [Header("Attributes")]
    public float textWriteSpeed;
    bool skip;
    bool stacks;

    /// <summary>
    /// One page of dialogue: the words that fit in the text box together, each stored with its
    /// trailing space.
    /// </summary>
    [System.Serializable]
    public class StackContainer
    {
        public List<string> words;

        public StackContainer()
        {
            words = new List<string>();
        }
    }
    List<StackContainer> stacksContainer;

    /// <summary>
    /// One-based: NextStack shows stacksContainer[stackIndex - 1] and then advances it.
    /// </summary>
    int stackIndex;

    private void Awake()
    {
        instance = this;
    }

    DialougeType currentType;

    public delegate void DialougeFinished();
    public static event DialougeFinished DoorText;
    public static event DialougeFinished NormalText;

    /// <summary>
    /// Raises DoorText only if something has subscribed, since raising an event with no subscribers
    /// would throw.
    /// </summary>
    public static void DoorTextEvent()
    {
        if (DoorText != null)
        {
            DoorText();
        }
    }

    public static void NormalTextEvent()
    {
        if (NormalText != null)
        {
            NormalText();
        }
    }

    /// <summary>
    /// The type is stored first so that EndDialogue or DialougTypeEvent can later raise the
    /// matching event.
    /// </summary>
    public void ShowText(string t, DialougeType type = DialougeType.None)
    {
        currentType = type;

        Flush();
        CreateWordsArray(t);
    }

    /// <summary>
    /// Builds pages by writing words into the real text component and checking for truncation. For
    /// "Hi there* Bye" the words become "Hi ", "there* " and "Bye "; page 0 gets "Hi " and "there*
    /// ", the asterisk opens page 1, and page 1 gets "Bye ".
    /// </summary>
    void CreateWordsArray(string txt)
    {
        dialogueObject.SetActive(true);
        stacksContainer = new List<StackContainer>();

        // Obtener todas las palabras
        List<string> words = new List<string>();
        words = txt.Split(' ').ToList();

        int index = 0;
        stacksContainer.Add(new StackContainer());

        for(int i = 0; i < words.Count; i++)
        {
            // Restores the separator removed by Split, so the measured width matches what is later
            // typed.
            words[i] += " ";

            stacksContainer[index].words.Add(words[i]);

            // The UI text component is used whenever one is assigned; otherwise the world-space
            // text is used.
            if(textUI)
            {
                textUI.text += words[i];
                textUI.ForceMeshUpdate();

                // A word containing '*' forces a page break after it, even when the page still has
                // room.
                if(words[i].Contains("*"))
                {
                    textUI.text = string.Empty;
                    index++;
                    stacksContainer.Add(new StackContainer());
                }
                else if (textUI.isTextTruncated)
                {
                    // Eliminats
                    stacksContainer[index].words.RemoveAt(stacksContainer[index].words.Count - 1);

                    // Borrar la actual
                    textUI.text = words[i];
                    // Pasar al siguiente Stack
                    index++;
                    stacksContainer.Add(new StackContainer());

                    // Agregar al nuevo misnmo
                    Debug.Log("Skip cause of " + words[i]);
                    stacksContainer[index].words.Add(words[i]);
                }
            }
            else
            {
                text.text += words[i];
                text.ForceMeshUpdate();

                if (words[i].Contains("*"))
                {
                    text.text = string.Empty;
                    index++;
                    stacksContainer.Add(new StackContainer());
                }
                else if (text.isTextTruncated)
                {
                    // Eliminats
                    stacksContainer[index].words.RemoveAt(stacksContainer[index].words.Count - 1);

                    // Borrar la actual
                    text.text = words[i];
                    // Pasar al siguiente Stack
                    index++;
                    stacksContainer.Add(new StackContainer());

                    // Agregar al nuevo misnmo
                    stacksContainer[index].words.Add(words[i]);
                }
            }
        }
        
        // Clears the measuring text so that typing starts from an empty box.
        if (textUI)
        {
            textUI.text = string.Empty;
        }
        else
            text.text = string.Empty;
        
        dialogueObject.SetActive(false);

        // With two or more pages, NextStack shows the first page and the skip button steps through
        // the rest.
        if (stacksContainer.Count > 1)
        {
            stackIndex = 1;
            stacks = true;
            NextStack();
        }
        else
        {
            stacks = false;
            StartCoroutine(ShowTextDelaySingle(GetCharList(stacksContainer[0].words)));
        }
    }

    /// <summary>
    /// Flattens a page's words, including their spaces, into the characters to be typed.
    /// </summary>
    List<char> GetCharList(List<string> str)
    {
        List<char> chars = new List<char>();

        foreach(string s in str)
        {
            foreach(char c in s)
            {
                chars.Add(c);
            }
        }

        return chars;
    }

    IEnumerator ShowTextDelaySingle(List<char> chars)
    {
        dialogueObject.SetActive(true);

        foreach (char c in chars)
        {
            if (textUI)
                textUI.text += c;
            else
                text.text += c;

            // textWriteSpeed is the delay in seconds between characters, so a 20-character page at
            // 0.05 takes 1 second.
            yield return new WaitForSeconds(textWriteSpeed);
        }
    
        // From here on, Update lets the button close the box.
        skip = true;
   
        // In a scene whose name contains "Intro" the text stays on screen and is not closed
        // automatically.
        if(SceneLoader.GetSceneName().Contains("Intro"))
        {
            yield break;
        }

        yield return new WaitForSeconds(5f);

        StartCoroutine(EndDialogue());
        dialogueObject.SetActive(false);
    }

    IEnumerator ShowTextDelayMultiple(List<char> chars)
    {
        if (textUI)
            textUI.text = string.Empty;
        else
            text.text = string.Empty;

        skip = false;

        dialogueObject.SetActive(true);

        foreach (char c in chars)
        {
            // Page-break markers are not typed.
            if (c == '*') continue;

            if (textUI)
                textUI.text += c;
            else
                text.text += c;

            yield return new WaitForSeconds(textWriteSpeed);
        }

        skip = true;

        // If nobody presses the button, the page advances by itself after 5 seconds.
        yield return new WaitForSeconds(5f);
        NextStack();
    }
    
    void NextStack()
    {
        // Stops any running typing or 5-second wait, so advancing manually does not also advance
        // again when the old timer ends.
        StopAllCoroutines();

        // For two pages: index 1 shows page 0, index 2 shows page 1, and index 3 is greater than 2
        // and ends the dialogue.
        if (stackIndex > stacksContainer.Count)
        {
            StartCoroutine(EndDialogue());
        }
        else
        {
            StartCoroutine(ShowTextDelayMultiple(GetCharList(stacksContainer[stackIndex-1].words)));
            stackIndex++;
        }
    }

    /// <summary>
    /// Stops any typing or pending close, and blocks the skip button until new text is fully
    /// written.
    /// </summary>
    public void Flush()
    {
        StopAllCoroutines();

        skip = false;
        
        if (textUI)
            textUI.text = string.Empty;
        else
            text.text = string.Empty;
    }

    private void Update()
    {
        // The press is ignored while text is still typing, because skip is false then.
        if (Input.GetButtonDown("Interact") || Input.GetButtonDown("A"))
        {
            if (skip)
            {
                if (stacks)
                {
                    NextStack();
                }
                else
                {
                    StopAllCoroutines();
                    StartCoroutine(EndDialogue());
                }
            }
        }
    }

    /// <summary>
    /// Clears skip first so further presses are ignored during the 0.5-second hide animation.
    /// </summary>
    IEnumerator EndDialogue()
    {
        skip = false;

        // The "Hide" animation plays only when the box has an Animator.
        if (dialogueObject.GetComponent<Animator>())
            dialogueObject.GetComponent<Animator>().Play("Hide");

        yield return new WaitForSeconds(.5f);
        dialogueObject.SetActive(false);

        DialougTypeEvent();
    }

    public void DialougTypeEvent()
    {
        switch (currentType)
        {
            case DialougeType.Normal:
                NormalTextEvent();
                break;

            case DialougeType.Door:
                DoorTextEvent();
                break;

            default:
            case DialougeType.None:
                break;
        }

        // Resets to None, so an event already raised is not raised again by a later call.
        currentType = DialougeType.None;
    }
}
