/*
 * Makes a mouse flee from the player and hide in holes. When the player comes within 5 units, two
 * 4-unit raycasts pick a direction away from whichever side has a hit. The mouse keeps running
 * each frame until the player is 12 or more units away, turning back at SideDoors colliders.
 * Touching a MouseHole trigger hides the sprite, shows the hole's eyes child and spends one
 * UnhideCounter; once the player is over 10 units away it steps out again. When the counter falls
 * below 1, the object is destroyed half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mouse_AI : MonoBehaviour
{
    [Header("The sprite of the mouse to render")]
    public Sprite Mouse;
    [Header("how many times mouse can reappear after hiding")]
    public int UnhideCounter;

    SpriteRenderer MouseSprite;
    GameObject Player;
    bool IsHiding;
    bool isrunning;
    /// <summary>
    /// 0 means idle; Update only moves the mouse in modes 1 and 2.
    /// </summary>
    int RunMode; //1 = Right, 2 = Left;
    public float MouseSpeed = 5;

    RaycastHit2D righthit2d;
    RaycastHit2D lefthit2d;

    /// <summary>
    /// True while hidden and free to come out; cleared as soon as WalkOutOfMouseHole starts, so
    /// that runs once per hide.
    /// </summary>
    bool CanUnhide;
    GameObject MouseEyes;

    void Start ()
    {
        CanUnhide = false;
        isrunning = false;
        IsHiding = false;
        MouseSprite = GetComponent<SpriteRenderer>();
        if (Mouse) { MouseSprite.sprite = Mouse; }

        Player = PlayerController.instance.gameObject;
    }
	
	void Update ()
    {
        // Checked every frame; the object goes 0.5 s after the counter drops below 1.
        if(UnhideCounter < 1){StartCoroutine("MouseDestroyDelay");}
        if (!IsHiding)
        {
            //if player is near, check if player is to the left or right. determin which direction to run.
            if (Vector2.Distance(Player.transform.position, transform.position) < 5 && isrunning == false)
            {
                // A hit on the right sends the mouse left; otherwise a hit on the left sends it
                // right. With no hit on either side it stays put and checks again next frame.
                RaycastHit2D hit1 = Physics2D.Raycast(transform.position, Vector2.right, 4);
                RaycastHit2D hit2 = Physics2D.Raycast(transform.position, Vector2.left, 4);

                if (hit1.collider != null)
                {
                    isrunning = true;
                    MouseSprite.flipX = true;
                    RunMode = 2;

                }
                else if (hit2.collider != null)
                {
                    isrunning = true;
                    MouseSprite.flipX = false;
                    RunMode = 1;
                }
            }
            else if (RunMode == 1)
            {
                RunRight();
            }
            else if (RunMode == 2)
            {
                RunLeft();
            }
        }
        else
        {
            if (Vector2.Distance(Player.transform.position, transform.position) > 10 && CanUnhide)
            {
                WalkOutOfMouseHole();
            }
        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "MouseHole" && IsHiding == false)
        {
            MouseEyes = other.transform.GetChild(0).gameObject;
            MouseEyes.SetActive(true);
            UnhideCounter--;
            IsHiding = true;
            CanUnhide = true;
            MouseSprite.enabled = false;
        }
    }

    void MouseHide()
    {
        if(IsHiding)
        {
            MouseSprite.enabled = true;
            IsHiding = false;
            CanUnhide = true;
        }
        else
        {
            MouseSprite.enabled = false;
            IsHiding = true;
        }
    }

    IEnumerator MouseRunDelay() //This is not used.
    {
        yield return new WaitForSeconds(3);
        RunMode = 0;
        isrunning = false;
    }

    void RunRight()
    {
        if (MouseSprite.flipX == true)
        {
            MouseSprite.flipX = false;
        }

        if (Vector2.Distance(Player.transform.position, transform.position) < 12)
        {
            // One-unit probe on the SideDoors layer only; a hit reverses direction instead of
            // moving.
            RaycastHit2D hit_SideDoor = Physics2D.Raycast(transform.position, Vector2.right, 1f, 1 << LayerMask.NameToLayer("SideDoors"));
            if (hit_SideDoor.collider != null)
            {
                RunMode = 2;
            }
            else
            {
                transform.Translate(MouseSpeed * Time.deltaTime, 0, 0);
            }
        }
        else
        {
            // Player is 12 or more units away: the mouse goes idle, so the next approach within 5
            // units picks a direction afresh.
            RunMode = 0;
            isrunning = false;
            MouseSprite.flipX = true;
        }
    }

    void RunLeft()
    {
        if (MouseSprite.flipX == false)
        {
            MouseSprite.flipX = true;
        }

        if (Vector2.Distance(Player.transform.position, transform.position) < 12)
        {
            RaycastHit2D hit_SideDoor = Physics2D.Raycast(transform.position, Vector2.left, 1f, 1 << LayerMask.NameToLayer("SideDoors"));
            if (hit_SideDoor.collider != null)
            {
                RunMode = 1;
            }
            else
            {
                // Negative x for leftward travel at MouseSpeed units per second.
                transform.Translate(MouseSpeed * Time.deltaTime * -1, 0, 0);
            }
        }
        else
        {
            MouseSprite.flipX = false;
            RunMode = 0;
            isrunning = false;
        }
    }

    void WalkOutOfMouseHole() //for cool visuals when exiting mouse hole.
    {
        CanUnhide = false;
        MouseEyes.SetActive(false);
        int random = Random.Range(1, 3);
        // Steps one unit away from the player's side and faces that way; with the player to the
        // left, it moves +1 x and faces right.
        if (Player.transform.position.x < transform.position.x)
        {   
            transform.Translate(1, 0, 0);
            MouseSprite.flipX = false;
        }
        else
        {
            transform.Translate(-1, 0, 0);
            MouseSprite.flipX = true;
        }
        isrunning = false;
        RunMode = 0;
        // The mouse stays hidden for another 0.2 s, but CanUnhide is already false, so this is not
        // repeated.
        StartCoroutine("MouseUnhideDelay");
    }

    IEnumerator MouseUnhideDelay()
    {
        yield return new WaitForSeconds(0.2f);

        MouseSprite.enabled = true;
        IsHiding = false;
    }

    IEnumerator MouseDestroyDelay()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(this.gameObject);
    }
}
