using EazyTools.SoundManager;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Clicking an item picks it up, examines it or uses it, depending on type and on whether the
/// inventory is open.
/// </summary>
public class Item : OutlineScript {
    
    public ItemType type;
    public string itemText;
    public bool emptyCloseText;
    public Sprite examineImage;
    public AudioClip PickupSound;
    public AudioClip ExamineSound;
    public string PowerUpUseText;
    public AudioClip PowerUpUseSound;
    public UnityEvent UsePowerUpMethod;
    public UnityEvent PickPowerUpMethod;


    public UnityEvent pickUpAction;
    public UnityEvent useAction;
    private void Start() {
    }
    private void AddOutlineScript() {
        if (GetComponent<SpriteRenderer>()) {
        }
        else if (transform.childCount > 0) {
        }
    }
    //when item is examined
    public void ExamineItem() {
        //if this item has 'emptyCloseText' checked
        if (emptyCloseText) {
            // then examine window will be shown with the 'itemText' param only
            ExamineWindow.instance.ApplyText(itemText, gameObject, examineImage, string.Empty);
            //the make 'emptyCloseText' false.
            emptyCloseText = false;
        }
        else {
            // ElSE it will use the 'ApplyText' with the 'itemText' and 'Click E to exit' param
            ExamineWindow.instance.ApplyText(itemText, gameObject, examineImage, "Click 'E' to exit");
        }
    }
    public void PickUpItem() {
        Inventory.instance.AddItem(gameObject);
    }
    //when item is used 
    public void UseItem() {
        switch (type) {
            //if it only can be examined
            case ItemType.Examine:
                ExamineWindow.instance.ApplyText(itemText, gameObject, examineImage, "Click 'E' to exit");
                break;
            //if it is a usable item
            case ItemType.Usable:
                // A usable item acts on whatever trigger the player is overlapping right now. With
                // nothing overlapped it reports "Not useful".
                InteractUsableWithObject(PlayerController.instance.triggeredObject);
                break;
            case ItemType.PowerUp:
                UsePowerUp();
                break;
            default:
                break;
        }
    }
    private void InteractUsableWithObject(GameObject obj) {
        if (obj) {
            // if the Object has a door script attached and if its locked
            if (obj.GetComponent<DoorScript>() && obj.GetComponent<DoorScript>().locked) {
                Debug.Log("DOOR");
                // if this item is a key to open this door
                if (obj.GetComponent<DoorScript>().UnlockDoor(gameObject)) {
                    // Unity's Destroy takes effect at the end of the frame, so the inventory and
                    // dialogue calls below still run.
                    Destroy(gameObject);
                    Inventory.instance.TriggerInventory();
                    Dialogue.instance.ShowText("Door is unlocked", DialougeType.None);
                }
                else {
                    Inventory.instance.TriggerInventory();
                    Dialogue.instance.ShowText("Not useful", DialougeType.None);
                }
            }
            else if(obj.GetComponent<ItemInteraction>()){
                //if the object triggered has ItemInteraction script attached
                // the object will check if its a correct item to interact with the object triggered
                if(obj.GetComponent<ItemInteraction>().CorrectItem(gameObject)) {
                    // if its a correct item to use it
                    Destroy(gameObject);
                    // If the item is not the correct one, nothing is shown and the inventory stays
                    // open.
                    Inventory.instance.TriggerInventory();
                    obj.GetComponent<ItemInteraction>().InteractItem();
                }
            }
            else {
                Inventory.instance.TriggerInventory();
                Dialogue.instance.ShowText("Not useful", DialougeType.None);
            }
        }
        else {
            //wrong item used 
            Inventory.instance.TriggerInventory();
            Dialogue.instance.ShowText("Not useful", DialougeType.None);
        }
    }
    private void UsePowerUp() {
        SoundManager.PlaySound(PowerUpUseSound);
        // The power-up callbacks run before the item is destroyed, so they can still reference it.
        UsePowerUpMethod.Invoke();
        Inventory.instance.TriggerInventory();
        Dialogue.instance.ShowText(PowerUpUseText, DialougeType.None);
        Destroy(gameObject);
    }
    private void PickPowerUp() {
        Inventory.instance.AddItem(gameObject);
        PickPowerUpMethod.Invoke();
    }
    /// <summary>
    /// Pickup and examine are skipped while the examine window is open. The use step below runs
    /// whenever the inventory is open, including right after a pickup in the same click.
    /// </summary>
    private void OnMouseDown() {
        Debug.Log("SSSS");
        if (!ExamineWindow.instance.windowOn) {
            PlayerController.instance.ZeroVelocity();
            if(type == ItemType.Usable) {
                if(itemText.Length >0) {
                    Dialogue.instance.ShowText(itemText, DialougeType.None);
                }
                PickUpItem();
                if(PickupSound)
                   SoundManager.PlaySound(PickupSound);
            }
            else if(type == ItemType.PowerUp) {
                if(itemText.Length >0) {
                    Dialogue.instance.ShowText(itemText, DialougeType.None);
                }
                PickPowerUp();
                if(PickupSound)
                    SoundManager.PlaySound(PickupSound);
            }
            else {
                // Closing the inventory first means the UseItem check at the end of this method
                // does not also fire on an examine click.
                if(Inventory.instance.inventoryOn) {
                    Inventory.instance.TriggerInventory();
                }
                if(!ExamineWindow.instance.windowOn) {
                    ExamineItem();
                }
                if(ExamineSound)
                    SoundManager.PlaySound(ExamineSound);
            }

        }
        if (Inventory.instance.inventoryOn) {
            UseItem();
        }
        
    }
    public enum ItemType {
        Usable, Examine, PowerUp
    }

    
}
