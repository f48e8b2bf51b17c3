/*
 * A trigger zone. When the player enters, it plays a voice clip and drives an Animate_Text object
 * through one fade-in and fade-out cycle. CanTrigger blocks re-entry until the cycle finishes, so
 * overlapping entries don't start a second cycle.
 */
using UnityEngine;
using System.Collections;

public class EllenText : MonoBehaviour
{
    [Header("Assign Text to display in this slot.")]
    public GameObject EllenTexttoDisplay;
    public float TextFadeDelay;
    public AudioClip VoiceOver;
    Animator TextAnimator;

    PlayerController PlayerControllerRefrence;

    public bool CanTrigger;

    // Use this for initialization
    void Start ()
    {
        CanTrigger = true;
        if (EllenTexttoDisplay)
        {
        }
        else
        {
            Debug.LogError("Please assign the text to display");
        }
    }

	void OnTriggerEnter2D (Collider2D other)
    {
	      // Only colliders tagged Player start a cycle.
	      if(other.tag == "Player")
	      {
                if(CanTrigger == true)
                {
                    PlayerControllerRefrence = other.gameObject.GetComponent<PlayerController>();
                    DisplayEllenText();
                    CanTrigger = false;
                }
               
	      }	
	}

    void DisplayEllenText()
    {
        Play_VoiceOver();
        EllenTexttoDisplay.GetComponent<Animate_Text>().CanFadeIn = true;
        StartCoroutine(TextDisableDelay(TextFadeDelay));

    }

    #region Toogle Appear/Disappear state
    /// <summary>
    /// One cycle fades in for TextFadeDelay seconds, then fades out for 6 seconds. It then stops
    /// both fades, flips GoUp so the next fade-out goes the other way, and re-arms the trigger.
    /// </summary>
    IEnumerator TextDisableDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        EllenTexttoDisplay.GetComponent<Animate_Text>().CanFadeIn = false;
        EllenTexttoDisplay.GetComponent<Animate_Text>().CanFadeOut = true;

        yield return new WaitForSeconds(6);
        EllenTexttoDisplay.GetComponent<Animate_Text>().CanFadeIn = false;
        EllenTexttoDisplay.GetComponent<Animate_Text>().CanFadeOut = false;

        // Animate_Text starts with GoUp true, so the first fade-out drifts up to 11 and the second
        // sinks back to -1.
        if (EllenTexttoDisplay.GetComponent<Animate_Text>().GoUp == true)
        {
            EllenTexttoDisplay.GetComponent<Animate_Text>().GoUp = false;
        }
        else
        {
            EllenTexttoDisplay.GetComponent<Animate_Text>().GoUp = true;
        }

        CanTrigger = true;
    }
    #endregion

    void Play_VoiceOver()
    {
        EazyTools.SoundManager.SoundManager.PlaySound(VoiceOver);
    }
}
