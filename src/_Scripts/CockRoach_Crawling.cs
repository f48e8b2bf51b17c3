/*
 * Each time the object is enabled, plays a crawl clip on the first child's Animator, picking the
 * clip from the player's onlyWalk flag. It also schedules DisableAfterAnimating, so the object
 * switches itself off after a delay and replays the cycle when enabled again.
 */
using UnityEngine;

public class CockRoach_Crawling : MonoBehaviour
{

    int index;
    void Start ()
    {
        
    }

    void OnEnable()
    {
        if (PlayerController.instance.onlyWalk == false)
        {
            index = Random.Range(1, 2);
            if (index == 0)
            {
                transform.GetChild(0).GetComponent<Animator>().Play("cockroach_crawl");
                Invoke("DisableAfterAnimating", 5f);
            }
            else if (index == 1)
            {
                transform.GetChild(0).GetComponent<Animator>().Play("cockroach_crawl");
                Invoke("DisableAfterAnimating", 3f);
            }
        }
        else
        {
            transform.GetChild(0).GetComponent<Animator>().Play("cockroach_crawl_002");
            Invoke("DisableAfterAnimating", 3f);
        }
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it breaks the timers above.
    /// </summary>
    public void DisableAfterAnimating ()
    {
        this.gameObject.SetActive(false);
    }
}
