/*
 * Plays the Hide animation, then loads the Demo_Extended_Menu scene one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ThanksScreenObj : MonoBehaviour
{
    private void OnEnable()
    {
        
    }
    public void DeactivateScreen()
    {
        GetComponent<Animator>().Play("Hide");
        StartCoroutine("LoadMenuDelay");

    }

    IEnumerator LoadMenuDelay()
    {
        // A realtime wait still elapses when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(1f);
        SceneManager.LoadScene("Demo_Extended_Menu");
    }
}
