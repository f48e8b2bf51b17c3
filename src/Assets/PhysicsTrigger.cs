/*
 * Plays the sound once, on the first collision with triggerObject. The serialized triggered flag
 * then ignores all later collisions.
 */
using UnityEngine;

public class PhysicsTrigger : MonoBehaviour
{
    public GameObject triggerObject;
    public AudioClip sound;
    [SerializeField] private bool triggered;
    private void OnCollisionEnter2D(Collision2D other) {
        if(triggered) {
            return;
        }
        if(other.gameObject == triggerObject) {
            triggered = true;
            EazyTools.SoundManager.SoundManager.PlaySound(sound);
        }
    }
}
