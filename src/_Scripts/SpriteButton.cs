/*
 * Fires the action event when this object's collider is clicked or Invoke is called.
 */
using UnityEngine;
using UnityEngine.Events;

public class SpriteButton : MonoBehaviour
{
    public UnityEvent action;

    private void OnMouseDown()
    {
        Invoke();
    }

    public void Invoke ()
    {
        action.Invoke();
    }
}
