/*
 * Scripts the chase in two parts. StartTheScenario swaps the wandering Pako for the chasing one
 * and runs a cutscene: the camera briefly targets the chaser, then returns to the player, who runs
 * in god mode. FallInLake ends the chase. It freezes the player, places the lake Pako under the
 * chaser, swaps the two and plays the fall animations. It then gives control back with running
 * off.
 */
using System.Collections;
using System.Collections.Generic;
using EazyTools.SoundManager;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class PakoChasingScenario : MonoBehaviour
{
    public static PakoChasingScenario Instance;
    public GameObject pakoWandering;
    public GameObject pakoChasing;
    public GameObject pakoLake;
    public GameObject invisCollider;
    public GameObject invisColliderTrigger;
    public GameObject MainCamera;

    public AudioClip PakoCutScene;
    public AudioSource PakoChase;

    void Awake()
    {
        Instance = this;
    }
    public void StartTheScenario()
    {
        pakoWandering.SetActive(false);
        pakoChasing.SetActive(true);

        StartCoroutine(ScenarioSequence());
    }

    IEnumerator ScenarioSequence()
    {
        yield return new WaitForSeconds(0.1f);
        SoundManager.PlaySound(PakoCutScene);
        PlayerController.instance.canMove = false;

        ProCamera2D.Instance.HorizontalFollowSmoothness = 0.7f;
        // Retargets only the first camera target to the chaser's first child for the 3 s intro;
        // smoothness 0.7 slows the pan, and it returns to 0.3 when the player is targeted again.
        ProCamera2D.Instance.CameraTargets[0].TargetTransform = pakoChasing.transform.GetChild(0);


        yield return new WaitForSeconds(1f);
        pakoChasing.GetComponent<Animator>().Play("Chase");
        pakoChasing.GetComponent<PakoChasingSolution>().Walk();

        yield return new WaitForSeconds(2f);
        pakoChasing.GetComponent<PakoChasingSolution>().Run();
        PakoChase.enabled = true;

        ProCamera2D.Instance.CameraTargets[0].TargetTransform = PlayerController.instance.transform;
        ProCamera2D.Instance.HorizontalFollowSmoothness = 0.3f;

        Debug.Log("XX");

        PlayerController.instance.canMove = true;
        // GodMode stays on through the chase until FallInLakeScenario clears it.
        PlayerController.instance.GodMode = true;
    }

    public void FallInLake()
    {
        StartCoroutine(FallInLakeScenario());
    }
    IEnumerator FallInLakeScenario()
    {
        PlayerController.instance.FreezeMovement();
        PlayerController.instance.ZeroVelocity();

        // The lake Pako takes the chaser child's x, keeps its own y and sets z to 0, so the swap
        // lines up sideways.
        pakoLake.transform.position = new Vector3(pakoChasing.transform.GetChild(0).position.x, pakoLake.transform.position.y, 0);
        pakoChasing.GetComponent<Animator>().enabled = false;

        pakoChasing.GetComponent<PakoAI>().Activate(true);
        pakoChasing.GetComponent<PakoChasingSolution>().Idle();

        PlayerController.instance.ForceDeActiveFlashLight();
        PlayerController.instance.PlayAnimation("Slip_On_Lake");
        JamesSFXs.instance.PlayJamesCaughtByPako();


        // Disabling the AudioSource stops the chase audio that ScenarioSequence enabled.
        PakoChase.enabled = false;

        // Timeline: swap at 2 s, lake fall at 4 s, player stands at 7 s, control back at 10 s.
        yield return new WaitForSeconds(2f);

        pakoChasing.SetActive(false);
        pakoLake.SetActive(true);

        yield return new WaitForSeconds(2f);
        pakoLake.GetComponent<PakoAI>().Activate(false);
        pakoLake.GetComponent<PakoAI>().PlayAnimation("Fall_In_Lake");

        yield return new WaitForSeconds(3f);

        PlayerController.instance.PlayAnimation("James_StandUp_Lake");


        yield return new WaitForSeconds(3f);

        PlayerController.instance.canMove = true;
        // Running stays off after the fall.
        PlayerController.instance.canRun = false;
        PlayerController.instance.UnFreezeMovement();

        PlayerController.instance.GodMode = false;

        // Both invisible colliders are activated only once control returns.
        invisCollider.SetActive(true);
        invisColliderTrigger.SetActive(true);
    }
}
