/*
 * A door with a 2D trigger collider that moves the player to the nextDoor transform. The OnTrigger
 * callbacks track whether a Player-tagged collider is inside the trigger. A mouse click then shows
 * the locked text, shows a one-time dialogue before opening, or opens the door at once. Opening
 * always goes through OpenDoor, which is also subscribed to Dialogue.DoorText, and starts
 * GoNextRoom. GoNextRoom fades the screen, moves the player and briefly snaps the camera. Items
 * unlock the door by passing their own GameObject to UnlockDoor.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using EazyTools.SoundManager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BoxCollider2D))]
public class DoorScript : MonoBehaviour
{
    public AudioClip DoorOpenSound;
    [Header("Next Door Object")]
    public Transform nextDoor;
    [Header("Before Opening Text")]
    [SerializeField] private string beforeOpenText;
    [Header("Locked Fields")]
    public bool locked;
    /// <summary>
    /// Compared by reference in UnlockDoor, so only this exact GameObject unlocks the door.
    /// </summary>
    [SerializeField] private GameObject unlockItem;
    [SerializeField] private string lockedText;
    [SerializeField] private AudioClip lockedSound;

    #region ZOOM
    public bool triggerZoom;
    public ZoomType instaZoomChange;
    #endregion
    #region POST PROCESSING
    public bool TriggerPostProccesing;
    PostProcessTrigger PostProcessScript;
    #endregion

    bool playerNearby;
    /// <summary>
    /// Every enabled door subscribes, so one DoorText event reaches all doors, and the playerNearby
    /// check in OpenDoor limits the response to the door the player stands in.
    /// </summary>
    private void OnEnable() {
        Dialogue.DoorText += OpenDoor;
    }
    private void OnDisable() {
        Dialogue.DoorText -= OpenDoor;
    }
    /// <summary>
    /// PostProcessScript is cached only when TriggerPostProccesing is set. GoNextRoom calls it
    /// under the same flag.
    /// </summary>
    void Awake() {
        if (TriggerPostProccesing) {
            if (GetComponent<PostProcessTrigger>()) {
                PostProcessScript = GetComponent<PostProcessTrigger>();
            }
            else {
                Debug.LogError("Attach Post process Trigger script to trigger the post processing on " + transform.name);
            }
        }
    }
    
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            playerNearby = true;
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            playerNearby = false;
        }
    }
    
    private void OpenDoor() {
        if (playerNearby) {
            StartCoroutine(GoNextRoom());
            SoundManager.PlaySound(DoorOpenSound);
        }
    }
    IEnumerator GoNextRoom()
    {
        PlayerController.instance.ZeroVelocity();
        PlayerController.instance.canMove = false;
        // Clearing this at once means a second DoorText event or click during the transition does
        // not start another GoNextRoom.
        playerNearby = false;
        Camera.main.transform.GetChild(0).GetComponent<Animator>().Play("Fade");
        // Waits 0.6 s after starting the Fade state before the zoom, post-processing and teleport
        // steps run.
        yield return new WaitForSeconds(0.6f);
        if(triggerZoom) {
            Camera.main.GetComponent<Animator>().Play("IdleNormal");
        }
        if (TriggerPostProccesing) {
            PostProcessScript.ChangePostProcessing();
        }
        // The offset comes from this door's own name, and "Left" is checked first. For example, a
        // door named "DoorLeft" whose nextDoor is at x=10 places the player at x=12, 0.1 above the
        // target's y.
        int offset = 0;
        if (name.Contains("Left")){
            offset = 2;
        }else if (name.Contains("Right")){
            offset = -2;
        }
        PlayerController.instance.checkFloorOffset = false;
        var playerPos = PlayerController.instance.transform.localPosition;
        // The world position of nextDoor is written into localPosition. The two agree only when
        // the player's parent adds no offset.
        PlayerController.instance.transform.localPosition = new Vector3(nextDoor.position.x + offset, nextDoor.position.y + 0.1f, playerPos.z);
        // Zero follow smoothness for 0.01 s makes ProCamera2D jump to the new spot. The fixed
        // values 0.3 and 0.15 are then written back, not whatever values were set before.
        Camera.main.GetComponent<ProCamera2D>().VerticalFollowSmoothness = 0;
        Camera.main.GetComponent<ProCamera2D>().HorizontalFollowSmoothness = 0;
        yield return new WaitForSeconds(0.01f);
        Camera.main.GetComponent<ProCamera2D>().VerticalFollowSmoothness = 0.3f;
        Camera.main.GetComponent<ProCamera2D>().HorizontalFollowSmoothness = 0.15f;
        yield return new WaitForSeconds(0.5f);
        // Movement returns 0.5 s after the camera settles, about 1.1 s after the door was used.
        PlayerController.instance.canMove =true;
    }
    
    /// <summary>
    /// Returns true and clears locked only for the configured item. Any other object leaves the
    /// door locked and returns false.
    /// </summary>
    public bool UnlockDoor(GameObject obj) {
        if (obj == unlockItem) {
            locked = false;
            return true;
        }
        return false;
    }
    private void OnMouseDown() {
        PlayerController.instance.ZeroVelocity();
        // The click does nothing unless the player is in the trigger, no dialogue is showing and
        // the inventory is closed.
        if (playerNearby && !(Dialogue.instance.dialogueObject.activeSelf) && !Inventory.instance.inventoryOn) {
            //dont let user open if text is active
            //if this door is locked
            if (locked) {
                //if hes not opening inventory
                if(!Inventory.instance.inventoryOn) {
                        //if the door has a locked text in the inspctor then show it
                    if (lockedText.Length > 0) {
                        Dialogue.instance.ShowText(lockedText, DialougeType.None);
                    }
                    SoundManager.PlaySound(lockedSound);
                }
            }
            else if(nextDoor) {
                //if a text has to be shown before opening this door
                if (beforeOpenText.Length > 0) {
                    // The pre-open text is shown once with DialougeType.Door and then cleared, so
                    // the next click opens the door directly. The player stays frozen while the
                    // text shows.
                    PlayerController.instance.ZeroVelocity();
                    PlayerController.instance.canMove = false;
                    //then show the text that required
                    Dialogue.instance.ShowText(beforeOpenText, DialougeType.Door);
                    //after that, make the text string empty.
                    beforeOpenText = string.Empty;
                }
                   // if text is empty then open the next room
                else {
                    // No door transition starts in the text branch. Besides this call, the only
                    // route to OpenDoor in this class is the Dialogue.DoorText subscription.
                    OpenDoor();
                }
            }
        }
    }
}
