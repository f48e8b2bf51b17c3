/*
 * Drives lake-level events that triggers call: picking up the paddle, starting and stopping the
 * falling seagulls, and the Mrs Smith encounter. Stopping the birds restores normal walking and
 * switches on the Mrs Smith trigger.
 */
using EazyTools.SoundManager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LakeScenario : MonoBehaviour
{
    [Header("Elements")]
    public GameObject paddleObject;
    public GameObject mrsSmith;

    [Header("Triggers")]
    public GameObject startCrowTrigger;
    public GameObject stopCrowTrigger;

    public GameObject mrsSmithTrigger;

    public SeagullFallingManager seagullManager;
    public void PickUpPaddle()
    {
        paddleObject.SetActive(false);
        PlayerController.instance.hasPaddle = true;
    }

    public void StartCrowFalling()
    {
        StartCoroutine(CrowFalling());
    }

    IEnumerator CrowFalling()
    {
        seagullManager.StartSpawning();
        yield return new WaitForSeconds(0.5f);
        PlayerController.instance.PlayAnimation("James_CoverEars");
        // The player walks with covered ears; onlyWalk stays set until CrowNotFalling clears it 2
        // s after the birds stop.
        PlayerController.instance.onlyWalk = true;
    }

    public void StopCrowFalling()
    {
        StartCoroutine(CrowNotFalling());
    }

    IEnumerator CrowNotFalling()
    {
        seagullManager.StopSpawning();
        yield return new WaitForSeconds(2f);
        PlayerController.instance.PlayAnimation("James_NoFlashlight");
        PlayerController.instance.onlyWalk = false;

        // The Mrs Smith trigger is activated here, after the birds have stopped.
        mrsSmithTrigger.SetActive(true);
    }

    public void MrsSmitStart()
    {
        StartCoroutine(MrsSmithScenario());
    }

    IEnumerator MrsSmithScenario()
    {
        mrsSmith.SetActive(true);
        PlayerController.instance.FreezeMovement();
        PlayerController.instance.ZeroVelocity();

        yield return new WaitForSeconds(2f);
        // The AI is enabled in the same step that unfreezes the player, after a 2 s freeze.
        mrsSmith.GetComponent<PakoAI>().enabled = true;
        PlayerController.instance.UnFreezeMovement();
    }
}
