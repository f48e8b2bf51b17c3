/*
 * Scrolls the cassette list with the arrow keys by cross-fading animator states. Return enables
 * the main object's animator, and three seconds later James's animator. UpLimit and DownLimit
 * track trigger contact with objects whose names contain Up or Down. MusicManager reads these
 * flags through the static Instance, which is set in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cassete_Scroller : MonoBehaviour
{
    public static Cassete_Scroller Instance;
    public bool UpLimit;
    public bool DownLimit;
    Animator Anim;

    int CurrentCassete;

    public Animator MainObjectAnim;
    public Animator JamesAnimator;
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        transform.position = new Vector3(0f, 0f, 0f);
        Anim = GetComponent<Animator>();
       
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return))
        {
            MainObjectAnim.enabled = true;
            TriggerJames();
        }
        // If both arrows are pressed in the same frame, only Up is handled.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // A press toward the limit already reached is ignored. Moving away from the opposite
            // limit plays the Inverse clip instead of the normal scroll.
            if (!UpLimit)
            {
                if (DownLimit)
                {
                    Anim.CrossFade("ScrollCasseteDownInverse", 0.5f);
                }
                else
                {
                    Anim.CrossFade("ScrollCasseteUp", 0.5f);
                }
            }
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (!DownLimit)
            {
                if (UpLimit)
                {
                    Anim.CrossFade("ScrollCasseteUpInverse", 0.5f);
                }
                else
                    Anim.CrossFade("ScrollCasseteDown", 0.5f);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D obj)
    {
        // Up is tested first, so a name containing both words sets only UpLimit.
        if (obj.name.Contains("Up"))
        {
            UpLimit = true;
        }
        else if (obj.name.Contains("Down"))
        {
            DownLimit = true;
        }
    }

    private void OnTriggerExit2D(Collider2D obj)
    {
        if (obj.name.Contains("Up"))
        {
            UpLimit = false;
        }
        else if (obj.name.Contains("Down"))
        {
            DownLimit = false;
        }
    }

    public void TriggerJames()
    {
        StartCoroutine(JamesAnimDelay());
    }

    IEnumerator JamesAnimDelay()
    {
        yield return new WaitForSeconds(3f);

        JamesAnimator.enabled = true;
    }


}
