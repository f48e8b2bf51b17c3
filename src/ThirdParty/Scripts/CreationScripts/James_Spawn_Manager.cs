/*
 * Places the player when the scene starts, based on the Scenario string carried over in the
 * persistent DontDestroy object. Each known value activates one spawn point, moves the player onto
 * it, and selects a post-processing profile by index through the main camera's
 * SwapPostProcessProfile. An empty Scenario instead plays the fade-out shortly after load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.PostProcessing;

public class James_Spawn_Manager : MonoBehaviour
{
    public PostProcessingProfile Profile;
    SwapPostProcessProfile SwapPostProcessScript;

    public GameObject Player;
    public GameObject SpawnPoint1;
    public GameObject SpawnPoint2;
    public GameObject SpawnPoint3;
    public GameObject SpawnPoint4;
    public GameObject SpawnPoint5;
    public Animator FadeScreen;

    // Use this for initialization
    void Start ()
    {
        // Only an empty Scenario starts the fade here. Any value matching none of the branches
        // below, empty included, leaves the player at its scene position and the profile
        // unchanged.
        if (DontDestroy.Instance.Scenario == string.Empty)
        {
            StartCoroutine(FadeInOut());
        }

        // Camera.main must carry a SwapPostProcessProfile, because each branch below calls it.
        SwapPostProcessScript = Camera.main.GetComponent<SwapPostProcessProfile>();

        if (DontDestroy.Instance.Scenario == "Continue")
        {
            SpawnPoint1.SetActive(true);
            Player.transform.position = SpawnPoint1.transform.position;
            SwapPostProcessScript.SetProfile(4);
            Debug.Log("SHSHS");
        }
        else if(DontDestroy.Instance.Scenario == "DreamScene")
        {
            // The DreamScene value, written by Enter_Portal, also tells Level1Manager that the
            // character has spawned.
            SpawnPoint2.SetActive(true);
            Player.transform.position = SpawnPoint2.transform.position;
            Level1Manager.instance.JamesSpawned();
            SwapPostProcessScript.SetProfile(1);
        }
        else if (DontDestroy.Instance.Scenario == "Woods")
        {
            SpawnPoint3.SetActive(true);
            Player.transform.position = SpawnPoint3.transform.position;
            SwapPostProcessScript.SetProfile(3);
        }
        else if (DontDestroy.Instance.Scenario == "Lake")
        {
            SpawnPoint4.SetActive(true);
            Player.transform.position = SpawnPoint4.transform.position;
            SwapPostProcessScript.SetProfile(3);
        }
        else if (DontDestroy.Instance.Scenario == "Grave")
        {
            SpawnPoint5.SetActive(true);
            Player.transform.position = SpawnPoint5.transform.position;
            SwapPostProcessScript.SetProfile(3);
        }
    }

    IEnumerator FadeInOut()
    {
        // Waits 0.9 seconds after load before playing the fade-out.
        yield return new WaitForSeconds(0.9f);
        FadeScreen.Play("FadeOut");
    }
}
