/*
 * Animates a pursuing enemy and catches the player when pakoOBJ comes within 2.5 units. A catch
 * disables the player and plays Kill. It then fades the screen, stores a respawn scenario in
 * DontDestroy chosen by the enemy's name, and reloads the current scene.
 */
using EazyTools.SoundManager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PakoChasingSolution : MonoBehaviour
{
    public GameObject pakoOBJ;
    public bool run, Caught;

    #region Animation
    public void Run()
    {
        PlayAnimation("Run");
    }
    public void Walk()
    {
        PlayAnimation("Walk");
    }
    public void Idle()
    {
        PlayAnimation("Idle");
    }

    #endregion
    void Update()
    {
        // Caught is set first in KillJames, so the catch starts once; the player is found by tag
        // on every frame.
        if (Vector3.Distance(pakoOBJ.transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) <= 2.5f && !Caught)
        {
            StartCoroutine(KillJames());
        }
    }

    IEnumerator KillJames()
    {
        Caught = true;
        PlayerController.instance.enabled = false;
        PlayerController.instance.transform.GetChild(0).gameObject.SetActive(false);
        // Kill plays on pakoOBJ's child Animator, while this object's own Animator is then
        // disabled.
        PlayAnimation("Kill");
        GetComponent<Animator>().enabled = false;
        yield return new WaitForSeconds(3);
        GameObject.Find("DefaultFadeScreen").GetComponent<Animator>().Play("FadeInFast");
        yield return new WaitForSeconds(2);

        // A name containing "Pako" stores Woods and one containing "Zombie" stores Lake; with
        // neither, the old value stays. Level1Manager skips its opening when the value is not
        // empty.
        if (pakoOBJ.name.Contains("Pako"))
            DontDestroy.Instance.Scenario = "Woods";
        else if (pakoOBJ.name.Contains("Zombie"))
            DontDestroy.Instance.Scenario = "Lake";


        Scene scene = SceneManager.GetActiveScene();
        SceneManager.LoadScene(scene.name);
    }

    public void PlayAnimation(string anim)
    {
        pakoOBJ.transform.GetChild(0).GetComponent<Animator>().Play(anim);
    }
}
