/*
 * On player contact, plays a sound, starts the slow fade and freezes the player. After one second
 * it stores "DreamScene" in the persistent DontDestroy object and loads Demo_Extended, where
 * James_Spawn_Manager reads that value to choose a spawn point.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Enter_Portal : MonoBehaviour
{
    public Animator FadeScreen;
    public AudioClip Portal_Sound;

	// Use this for initialization
	void Start ()
    {
	}

    void OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.tag == "Player")
        {
            StartCoroutine(Delay());
        }
    }

    IEnumerator Delay()
    {
        Play_Sound();
        FadeScreen.Play("FadeInSlow");
        PlayerController.instance.canMove = false;
        // The player is stopped so it doesn't keep sliding during the one-second fade.
        PlayerController.instance.ZeroVelocity(false);
        yield return new WaitForSeconds(1);
        DontDestroy.Instance.Scenario = "DreamScene";
        SceneManager.LoadScene("Demo_Extended");
    }
	
    void Play_Sound()
    {
        EazyTools.SoundManager.SoundManager.PlaySound(Portal_Sound);
    }
}
