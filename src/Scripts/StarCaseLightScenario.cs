/*
 * Plays the staircase light's on state when a Player-tagged collider enters this trigger, and its
 * off state when one leaves.
 */
using UnityEngine;

public class StarCaseLightScenario : MonoBehaviour
{
    public Animator StairCaseAnimator;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            StairCaseAnimator.Play("Staircase_Light_Effect_On");
            Debug.Log("SS");
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            StairCaseAnimator.Play("Staircase_Light_Effect_Off");
        }
    }
}
