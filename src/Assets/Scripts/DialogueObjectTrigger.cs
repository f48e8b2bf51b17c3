/*
 * Runs a chosen set of effects on an object: random localized text, a sound, a timed animator
 * sequence, switching a Rigidbody2D to dynamic, and a UnityEvent. These happen when the player
 * enters its trigger, clicks it, or the scene starts, depending on type. TriggerObject is the only
 * entry point; the boolean toggles pick which helpers run, and oneTime with triggered decides what
 * repeats. importantTrigger freezes PlayerController movement, and EnableMovementAfterWhile or the
 * end of PlayAnimators can restore it. Leaving the trigger flushes the shared Dialogue and resets
 * the click outline.
 */
using EazyTools.SoundManager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is an event trigger inside a object that plays a dialogue, sfx, animation or change physic property of a object
/// </summary>

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(DialogObjectOutline))]
public class DialogueObjectTrigger : MonoBehaviour
{
    Dialogue dialogueManager;

    /// <summary>
    /// Type of interaction of the object
    /// </summary>
    public InteractionType type;
    /// <summary>
    /// Used to know the player cant move until the interaction is over
    /// </summary>
    public bool importantTrigger;

    /// <summary>
    /// AutoTrigger fires on player contact, ClickTrigger needs contact and then a mouse click, and
    /// OnStartTrigger fires once from Start.
    /// </summary>
    public enum InteractionType
    {
        AutoTrigger,
        ClickTrigger,
        OnStartTrigger,
    }


    public bool oneTime;
    /// <summary>
    /// Set by the first TriggerObject call; it gates everything for one-time objects, and only the
    /// animation, physics and scenario effects for repeatable ones.
    /// </summary>
    bool triggered;
    /// <summary>
    /// True only while the player is inside a click trigger, or after CanInteract or
    /// ToggleCanInteract; a click clears it.
    /// </summary>
    bool canInteract;

    public bool textTrigger;
    /// <summary>
    /// The text will be shown randomized
    /// </summary>
    public List<string> textsEN;
    /// <summary>
    /// The text will be shown randomized
    /// </summary>
    public List<string> textsSP;
    /// <summary>
    /// The text will be shown randomized
    /// </summary>
    public List<string> textsDU;

    public bool audioTrigger;
    /// <summary>
    /// Delay in seconds before the clip plays; 0 plays it immediately.
    /// </summary>
    public float timeToTriggerAudio;
    public AudioClip clip;

    public bool animationTrigger;
    public List<AnimatorTrigger> animators;

    /// <summary>
    /// Animators are played in list order, and each startTime is a wait counted from when the
    /// previous entry was played.
    /// </summary>
    [System.Serializable]
    public struct AnimatorTrigger
    {
        public Animator animator;
        public float startTime;
        public string animationName;
    }

    public bool physicsTrigger;
    public Rigidbody2D rbObject;

    public bool eventTrigger;

    public UnityEngine.Events.UnityEvent action;

    private void Start()
    {
        dialogueManager = FindObjectOfType<Dialogue>();
        AddOutlineScript();

        // Runs only after dialogueManager is found, because TriggerText uses it.
        if (type == InteractionType.OnStartTrigger)
        {
            TriggerObject();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            if (type == InteractionType.AutoTrigger)
            {
                TriggerObject();
            }

            if (type == InteractionType.ClickTrigger)
            {
                TriggerOutline(true);
            }
        }
    }

    /// <summary>
    /// Leaving the area cancels any dialogue and raises its pending finish event at once, instead
    /// of waiting for the text to end.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            // Dialogue
            dialogueManager.Flush();
            dialogueManager.dialogueObject.SetActive(false);
            dialogueManager.DialougTypeEvent();

            // Outline if trigger type click
            TriggerOutline(false);
        }
    }

    /// <summary>
    /// Records whether a click may interact; the sprite is swapped only when an outlined sprite is
    /// assigned.
    /// </summary>
    public void TriggerOutline(bool trigger)
    {
        canInteract = trigger;

        if (gameObject.GetComponent<DialogObjectOutline>() && gameObject.GetComponent<DialogObjectOutline>().SpriteOutlined)
        {
            if (trigger)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = gameObject.GetComponent<DialogObjectOutline>().SpriteOutlined;
            }
            else
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = gameObject.GetComponent<DialogObjectOutline>().SpriteNormal;
            }
        }
    }

    /// <summary>
    /// A one-time object runs every enabled effect on its first call and nothing afterwards. A
    /// repeatable object runs text, audio and the event on every call, but animation, physics and
    /// the ScenarioTrigger toggle only on the first call.
    /// </summary>
    public void TriggerObject()
    {
        if (oneTime)
        {
            if (!triggered)
            {
                // Stops the player in place; only EndImportantTrigger gives movement back.
                if (importantTrigger)
                {
                    PlayerController.instance.canMove = false;
                    PlayerController.instance.rb.velocity = Vector3.zero;
                }

                triggered = true;

                if (textTrigger)
                {
                    TriggerText();
                }

                if (audioTrigger)
                {
                    TriggerAudio();
                }

                if (animationTrigger)
                {
                    TriggerAnimation();
                }

                if (physicsTrigger)
                {
                    TriggerPhysics();
                }

                if (eventTrigger)
                {
                    TriggerEvent();
                }

                // With audio only, movement returns after the delay plus the clip length, for
                // example 1 s + 3 s = 4 s.
                if (audioTrigger && !animationTrigger && !textTrigger)
                {
                    StartCoroutine(EnableMovementAfterWhile(clip.length + timeToTriggerAudio));
                }

                if (GetComponent<ScenarioTrigger>())
                {
                    GetComponent<ScenarioTrigger>().ToggleObject();
                }
            }
        }
        else
        {
            if (textTrigger)
            {
                TriggerText();
            }

            if (audioTrigger)
            {
                TriggerAudio();
            }

            if(eventTrigger)
            {
                TriggerEvent();
            }

            if (!triggered)
            {
                triggered = true;

                if (animationTrigger)
                {
                    TriggerAnimation();
                }

                if (physicsTrigger)
                {
                    TriggerPhysics();
                }

                if (GetComponent<ScenarioTrigger>())
                {
                    GetComponent<ScenarioTrigger>().ToggleObject();
                }
            }
        }
    }

    IEnumerator EnableMovementAfterWhile(float t)
    {
        yield return new WaitForSeconds(t);
        EndImportantTrigger();
    }

    void TriggerText()
    {
        int index;
        string s;
        // Picks a random entry from the list for the saved language; an empty list gives a single
        // space, and an unknown language gives "ERROR!".
        switch (PlayerPrefs.GetString("language"))
        {
            case "english":
                if(textsEN.Count == 0)
                {
                    s = " ";
                    break;
                }

                // The upper bound is exclusive for integers, so any index from 0 to Count - 1 can
                // be chosen.
                index = Random.Range(0, textsEN.Count);
                s = textsEN[index];
                break;

            case "spanish":
                if (textsSP.Count == 0)
                {
                    s = " ";
                    break;
                }

                index = Random.Range(0, textsSP.Count);
                s = textsSP[index];
                break;

            case "dutch":
                if (textsDU.Count == 0)
                {
                    s = " ";
                    break;
                }

                index = Random.Range(0, textsDU.Count);
                s = textsDU[index];
                break;

            default:
                s = "ERROR!";
                break;
        }

        // Objects whose name contains "Checkpoint" show their text in CheckpointWindow instead of
        // the dialogue box.
        if(name.Contains("Checkpoint"))
        {
            CheckpointWindow.instance.ApplyText(s, gameObject);
        }
        else
            dialogueManager.ShowText(s, DialougeType.Normal);
    }

    void TriggerAudio()
    {
        if (timeToTriggerAudio == 0)
        {
            SoundManager.PlaySound(clip);
        }
        else
        {
            StartCoroutine(TriggerAudioDelay());
        }
    }

    IEnumerator TriggerAudioDelay()
    {
        yield return new WaitForSeconds(timeToTriggerAudio);
        SoundManager.PlaySound(clip);
    }

    void TriggerAnimation()
    {
        StartCoroutine(PlayAnimators());
    }

    /// <summary>
    /// With startTimes 1 and 2: wait 1 s, play the first, wait 2 s, play the second. For an
    /// important trigger it then waits the length of the last animator's first clip before
    /// restoring movement.
    /// </summary>
    IEnumerator PlayAnimators()
    {
        int i = 0;
        while (i < animators.Count)
        {
            yield return new WaitForSeconds(animators[i].startTime);
            animators[i].animator.Play(animators[i].animationName);

            if (i == animators.Count - 1 && importantTrigger)
            {
                float end = animators[i].animator.runtimeAnimatorController.animationClips[0].length;
                yield return new WaitForSeconds(end);
                EndImportantTrigger();
            }

            i++;
        }
    }

    void EndImportantTrigger()
    {
        PlayerController.instance.canMove = true;
    }

    /// <summary>
    /// Switching the body to Dynamic hands the object over to gravity and collisions.
    /// </summary>
    void TriggerPhysics()
    {
        rbObject.bodyType = RigidbodyType2D.Dynamic;
    }

    void TriggerEvent()
    {
        action.Invoke();
    }

    void AddOutlineScript()
    {
        if (GetComponent<SpriteRenderer>())
        {
            
        }
        else if(transform.childCount > 0)
        {
           
        }
    }

    /// <summary>
    /// Disable this script
    /// </summary>
    public void Disable()
    {
        enabled = false;
    }

    /// <summary>
    /// Inform this object can recieve a click with the mouse
    /// </summary>
    public void CanInteract()
    {
        canInteract = true;
    }

    /// <summary>
    /// You can use this to disable the gameobject can no longer recieve clicks back
    /// </summary>
    public void ToggleCanInteract()
    {
        if (canInteract)
        {
            canInteract = false;
        }
        else
            canInteract = true;
    }

    /// <summary>
    /// A click acts only while canInteract is set and the inventory is closed. canInteract is
    /// cleared first, so one click triggers once until the player re-enters or it is set again.
    /// </summary>
    private void OnMouseDown()
    {
        Debug.Log("ssss");
        if (canInteract && !Inventory.instance.inventoryOn)
        {
            PlayerController.instance.ZeroVelocity(false);
            canInteract = false;
            TriggerObject();
        }
    }
}
