using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is the inventory slot, is used to move the item on the slot
/// if you pick a new item or move an inventory slot
/// </summary>
public class InventorySlot : MonoBehaviour
{
    [Header("Defautl Slot Sprite")]
    public Sprite defaultSlot;
    [Header("Highlighted Slot Sprite")]
    public Sprite selectedSlot;
    /// <summary>
    /// 0 is Left, 1 is Middle (selected), 2 is Right, and 3 and above are hidden. It is kept within
    /// 0 to slots.Count - 1.
    /// </summary>
    int pos;
    Animator anim;
    Inventory inventory;

    private void Awake()
    {
        inventory = FindObjectOfType<Inventory>();
        anim = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        // Re-applies the pose for the current pos whenever the slot becomes active.
        PositionSlot();
    }

    /// <summary>
    /// Dont use this wrong
    /// </summary>
    /// <param name="x"></param>
    public void ChangePos(int x)
    {
        pos = x;
    }

    /// <summary>
    /// Important  function that move the selected slot to the center and set the rest
    /// </summary>
    public void PositionSlot()
    {
        Highlight();
        switch (pos)
        {
            // Left
            case 0:
                anim.Play("Left");
                TriggerItem(true);
                break;

            // Middle
            case 1:
                anim.Play("Middle");
                TriggerItem(true);
                break;

            // Right
            case 2:
                anim.Play("Right");
                TriggerItem(true);
                break;

            // Hide
            default:
                anim.Play("Hide");
                TriggerItem(false);
                break;
        }
    }

    /// <summary>
    /// Change the sprite of the slot when is selected
    /// </summary>
    void Highlight()
    {
        if (pos == 1)
        {
            GetComponent<SpriteRenderer>().sprite = selectedSlot;
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = defaultSlot;
        }
    }

    /// <summary>
    /// Move slot to right
    /// </summary>
    public void MoveRight()
    {
        StopAllCoroutines();
        // The highlight waits 0.2 s so the sprite changes after the slide; an earlier pending
        // highlight is dropped.
        StartCoroutine(DelayHighlight());

        pos++;
        // From a hidden pos above 3, nothing plays until the slot wraps.
        switch(pos)
        {
            // Middle
            case 1:
                anim.Play("FocusLeft");
                TriggerItem(true);
                break;

            // Right
            case 2:
                anim.Play("MoveRight");
                TriggerItem(true);
                break;

            // Hide
            case 3:
                anim.Play("HideRight");
                TriggerItem(false);
                break;

            // This is the loop sition, iff the slot is pasting the last slot
            // is here transfered to the left
            default:
                // Wraps past the last position. Example with 5 slots: pos 4 becomes 5, which
                // exceeds 4, so it becomes 0 and shows on the left.
                if(pos > inventory.slots.Count - 1)
                {
                    pos = 0;
                    anim.Play("ShowLeft");
                    TriggerItem(true);
                }
                break;
        }
    }

    /// <summary>
    /// Move slot to left
    /// </summary>
    public void MoveLeft()
    {
        StopAllCoroutines();
        StartCoroutine(DelayHighlight());

        pos--;
        // Hidden positions 3 and above fall to the default without animation.
        switch (pos)
        {
            // Left
            case 0:
                anim.Play("MoveLeft");
                TriggerItem(true);
                break;

            // Middle
            case 1:
                anim.Play("FocusRight");
                TriggerItem(true);
                break;

            // Right
            case 2:
                anim.Play("ShowRight");
                TriggerItem(true);
                break;

            // This is the loop sition, iff the slot is pasting the last slot
            // is here transfered to the right, iff the pos is minor than 0
            default:
                if (pos < 0)
                {
                    // Wraps below 0 to the last position and hides. Example with 5 slots: pos 0
                    // becomes -1, then 4.
                    pos = inventory.slots.Count-1;
                    anim.Play("HideLeft");
                    TriggerItem(false);
                }
                break;
        }
    }

    IEnumerator DelayHighlight()
    {
        yield return new WaitForSeconds(.2f);
        Highlight();
    }

    /// <summary>
    /// Only the first child is shown or hidden.
    /// </summary>
    private void TriggerItem(bool show)
    {
        if (transform.childCount > 0)
        {
            transform.GetChild(0).gameObject.SetActive(show);
        }
    }

    public bool HasItem()
    {
        if(transform.childCount > 0)
        {
            return true;
        }

        return false;
    }
}
