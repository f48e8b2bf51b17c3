/*
 * While the Player-tagged collider is inside this trigger, shows the door's outlined sprite, and
 * restores the normal sprite on exit. The same state is kept in canInteract for other scripts.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class OutlineScript : MonoBehaviour
{

    [HideInInspector]
    public bool canInteract = false;

    public Sprite DoorNormal;
    public Sprite DoorOutlined;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {

            TriggerOutline(true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {

            TriggerOutline(false);
        }
    }
    

    public void TriggerOutline(bool trigger)
    {
        canInteract = trigger;

        // With no outlined sprite assigned, only canInteract changes.
        if (DoorOutlined)
        {
            if (trigger == true)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = DoorOutlined;
            }
            else
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = DoorNormal;
            }
        }

    }
}
