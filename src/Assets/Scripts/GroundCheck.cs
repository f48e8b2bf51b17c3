/*
 * Attached to a child of the player; its trigger contacts tell the parent PlayerController whether
 * it is grounded, on a slope, and allowed to run. Floors tagged "Floor" that carry a FloorScript
 * also provide the footstep clips that PlayFootstepsSFX alternates between.
 */
using EazyTools.SoundManager;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ground check parent object component that detects if the player is grounded or on an slope floor
/// </summary>
public class GroundCheck : MonoBehaviour
{
    PlayerController player;
    public List<AudioClip> footStepsSFX;
    int footStepsIndex;
    public float zAngle;

    // Start is called before the first frame update
    void Start()
    {
        // Requires the parent object to carry the PlayerController.
        player = transform.parent.GetComponent<PlayerController>();
    }

    /// <summary>
    /// Runs every physics step while touching anything, so grounded stays true, and the latest
    /// contact's tag decides onSlopeFloor.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        player.grounded = true;

        if (collision.tag == "Slope")
        {
            player.onSlopeFloor = true;
        }
        else
        {
            player.onSlopeFloor = false;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving any collider clears grounded; the next stay callback sets it again if another
        // contact remains.
        player.grounded = false;
        if (collision.tag == "Slope")
        {
            player.onSlopeFloor = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Floor")
        {
            // A "Floor" without a FloorScript leaves the previous running permission and footstep
            // clips unchanged.
            if (!collision.GetComponent<FloorScript>())
            {
                return;
            }
            player.canRun = collision.GetComponent<FloorScript>().canRun;
            footStepsSFX = collision.GetComponent<FloorScript>().footStepSounds;
        }
    }

    /// <summary>
    /// Silent when no clips are set, on a slope, or when horizontal speed is under 1.
    /// </summary>
    public void PlayFootstepsSFX()
    {
        if(footStepsSFX.Count == 0 || player.onSlopeFloor || Mathf.Abs(player.rb.velocity.x) < 1)
        {
            return;
        }

        // Alternates between the first two clips (0, 1, 0, 1); with a single clip it always plays
        // index 0.
        if(footStepsIndex == 0 && footStepsSFX.Count > 1)
        {
            footStepsIndex = 1;
        }
        else
        {
            footStepsIndex = 0;
        }

        SoundManager.PlaySound(footStepsSFX[footStepsIndex]);
    }

    public void CanMove()
    {
        PlayerController.instance.CanMove();
    }
}
