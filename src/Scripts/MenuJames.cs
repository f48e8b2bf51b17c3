/*
 * Plays one of Climb1 to Climb3 after a random 3 to 5 second wait. RandomRepeat schedules another
 * play unless the animator's Fall flag is set, and EnableFalling cancels any pending wait and sets
 * that flag, which ends the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuJames : MonoBehaviour
{
    Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
        StartCoroutine(RandomPlay());
    }

    IEnumerator RandomPlay()
    {
        float rand = Random.Range(3f, 5f);

        yield return new WaitForSeconds(rand);

        int animID = Random.Range(1, 4);

        animator.Play("Climb" + animID);
    }

    public void RandomRepeat()
    {
        if (animator.GetBool("Fall") != true) 
        {
            StartCoroutine(RandomPlay());
        }      
    }

    public void EnableFalling()
    {
        StopAllCoroutines();
        animator.SetBool("Fall", true);
    }

    public void TriggerNewGame()
    {
        MainMenuManager.instance.StartCoroutine("LowerDownTheCamera");        
    }

}
