using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Here is control the hole inventory logic
/// </summary>
public class Inventory : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last one to wake is used.
    /// </summary>
    public static Inventory instance;
    PlayerController player;

    [Header("Inventory root object & slots list")]
    public GameObject inventoryObject;
    public List<GameObject> slots;

    /// <summary>
    /// Control through out the game if we can enable or disable the inventory
    /// </summary>
    public bool CanEnableInventory = false;
    /// <summary>
    /// The state of the inventory
    /// </summary>
    public bool inventoryOn = false;
    bool canScroll = false;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // Expects PlayerController on this same object.
        player = GetComponent<PlayerController>();
        // Replaces the Inspector list with the children in order. Each child's index is its
        // starting position, so children 0, 1 and 2 start Left, Middle and Right and the rest
        // start hidden.
        slots = new List<GameObject>();

        for (int i = 0; i < inventoryObject.transform.childCount; i++)
        {
            slots.Add(inventoryObject.transform.GetChild(i).gameObject);
            slots[i].GetComponent<InventorySlot>().ChangePos(i);
        }
    }

    private void Update()
    {
        if (inventoryOn)
        {
            if(Input.GetKeyDown(KeyCode.A) || Input.GetButtonDown("LeftScroll"))
            {
                // Keyboard A and LeftScroll pass 1, which moves every slot one position right.
                ScrollInventory(1);
                // Plays even when the cooldown ignores the scroll.
                JamesSFXs.instance.PlayScrollInventory();
            }

            if (Input.GetKeyDown(KeyCode.D) || Input.GetButtonDown("RightScroll"))
            {
                ScrollInventory(-1);
                JamesSFXs.instance.PlayScrollInventory();
            }

            if (Input.GetButtonDown("Interact") || Input.GetButtonDown("A"))
            {
                UseItem();
            }
        }
    }

    void ScrollInventory(int x)
    {
        // Slide effect instead of instant move
        if (canScroll)
        {
            // Blocks further scrolls for 0.2 s, the same delay slots wait before re-highlighting.
            StartCoroutine(ScrollDelay());

            if (x > 0)
            {
                foreach (GameObject obj in slots)
                {
                    obj.GetComponent<InventorySlot>().MoveRight();
                }
            }
            else
            {
                foreach (GameObject obj in slots)
                {
                    obj.GetComponent<InventorySlot>().MoveLeft();
                }
            }
        }
    }

    IEnumerator ScrollDelay()
    {
        canScroll = false;

        yield return new WaitForSeconds(.2f);

        canScroll = true;
    }

    /// <summary>
    /// Turns ON/OFF the inventory
    /// </summary>
    public void TriggerInventory()
    {
        JamesSFXs.instance.PlayToggleInventory();

        PlayerController.instance.ZeroVelocity(false);
        // Cancels a pending ScrollDelay so it cannot overwrite the canScroll set below.
        StopAllCoroutines();
        inventoryOn = !inventoryOn;

        // Opening the inventory freezes the player and blocks the flashlight; closing restores
        // both.
        player.canMove = !inventoryOn;
        player.canEquipFlashlight = !inventoryOn;
        inventoryObject.SetActive(inventoryOn);

        canScroll = inventoryOn;
    }

    /// <summary>
    /// Dont use this wrong
    /// </summary>
    /// <param name="item"></param>
    public void AddItem(GameObject item)
    {
        for (int i = 0; i < slots.Count; i++)
        {
            // Fills the first empty slot in list order. If every slot holds a child, the item is
            // left untouched.
            if (slots[i].transform.childCount == 0)
            {
                item.transform.parent = slots[i].transform;
                // Reparenting keeps the world position, so the item is snapped to the slot centre
                // here.
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = new Vector3(.5f, .5f, .5f);
                item.transform.eulerAngles = Vector3.zero;
                item.GetComponent<SpriteRenderer>().sortingOrder = 2;
                item.GetComponent<BoxCollider2D>().enabled = true;
               
                break;
            }
        }
    }

    /// <summary>
    /// User the current item on the selected (middle slot)
    /// </summary>
    /// 
    public void UseItem()
    {   
        foreach (GameObject slot in slots)
        {
            // The selected slot is the one at local x exactly 0, which relies on the Middle
            // animation placing it there.
            if(slot.transform.localPosition.x == 0 && slot.transform.childCount > 0)
            {
                JamesSFXs.instance.PlayUseItemInventory();

                slot.transform.GetChild(0).GetComponent<Item>().UseItem();
                break;
            }
        }
    }

    /// <summary>
    /// Button on mobile version to just Toggle it
    /// </summary>
    public void InventoryMobileButton()
    {
        // Ignored while the dialogue box is showing or the examine window is open.
        if (!Dialogue.instance.dialogueObject.activeSelf && !ExamineWindow.instance.windowOn && CanEnableInventory)
        {
            TriggerInventory();
        }
    }

    /// <summary>
    /// Scroll inventory to the left.
    /// This is to the button on the UI
    /// </summary>
    public void ScrollInventoryLeft() 
    {
        if(inventoryOn)
        {
            ScrollInventory(-1);
            JamesSFXs.instance.PlayScrollInventory();
        }
    }

    /// <summary>
    /// Scroll inventory to the right.
    /// This is to the button on the UI
    /// </summary>
public void ScrollInventoryRight()
    {
        if (inventoryOn)
        {
            ScrollInventory(1);
            JamesSFXs.instance.PlayScrollInventory();
        }
    }
}
