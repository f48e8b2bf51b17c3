using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EazyTools.SoundManager;

/// <summary>
/// DISCRIPTION:
/// this script should be attach to objects that can interact with other items a player pick up 
/// </summary>
[RequireComponent(typeof(DialogueObjectTrigger))]
public class ItemInteraction : MonoBehaviour
{
    //This is the item this object should trigger when its correct 
    public GameObject itemToInteract;

    public bool important;    // if this object interact with this item, player shouldn't be able to move.

    public bool animationTrigger; // if checked, you will be able to add no. of objects that want to play its animation while interacting
    public List<AnimatorTrigger> animations;

    public bool objectTrigger;
    public List<GameObject> objects; // if checked, after interact the list of objects will be enabled/ disabled

    public bool physicsTrigger;
    public List<Rigidbody2D> physicsObjs;  //if check, after interact the list of rigidbodies gravity will be triggere

    public bool SfxTrigger;
    public AudioClip SfxSound; 

    /// <summary>
    /// This is a reference comparison. If itemToInteract is unset, only a null argument matches.
    /// </summary>
    public bool CorrectItem(GameObject go)
    {
        if(itemToInteract == go) {
            return true;
        }
        return false;
    }

    public void InteractItem() {
        // The important path needs animationTrigger and at least one entry. In that path, objects,
        // physics, sound and disabling are deferred until the last animation ends. Otherwise they
        // fire immediately while the animations play.
        if(important && animationTrigger && animations.Count > 0) {
            PlayerController.instance.canMove = false;
            if (animationTrigger)
            {
                StartCoroutine(PlayAnimators());
            }

        }
        else {
            if (animationTrigger) {
                StartCoroutine(PlayAnimators());
            }
            TriggerObjects();
            TriggerPhysics();
            TriggerSfx();
            GetComponent<DialogueObjectTrigger>().Disable();
        }
    }
    private void TriggerPhysics()
    {
        if (physicsTrigger)
        {
            foreach(Rigidbody2D obj in physicsObjs)
            {
                // Switching to Dynamic makes the bodies respond to gravity and collisions.
                obj.bodyType = RigidbodyType2D.Dynamic;
            }

        }
    }
    private void TriggerObjects() {
        if(objectTrigger) {
            foreach(GameObject obj in objects) {
                // This toggles each object, so active ones turn off and inactive ones turn on. A
                // second call restores the original state.
                obj.SetActive(!obj.activeSelf);
            }
        }
    }
    private void TriggerSfx() {
        if(SfxTrigger) {
            SoundManager.PlaySound(SfxSound);
        }
    }
    IEnumerator PlayAnimators() {
        for(int i=0; i<animations.Count; i++) {
            // startTime is a delay after the previous entry, not an absolute time. Example:
            // startTimes 1 and 2 play at 1s and 3s.
            yield return new WaitForSeconds(animations[i].startTime);
            animations[i].animator.Play(animations[i].animationName);
            if(i == animations.Count - 1 &&important) {
                // The 0.1s wait lets the animator enter the new state before its length is read.
                // Subtracting 0.1 keeps the total wait equal to the clip length, e.g. 2s gives 0.1
                // + 1.9.
                yield return new WaitForSeconds(0.1f);
                var end = animations[i].animator.GetCurrentAnimatorStateInfo(0).length - 0.1f;
                Debug.Log(end);
                yield return new WaitForSeconds(end);
                PlayerController.instance.canMove = true;
                TriggerObjects();
                TriggerPhysics();
                TriggerSfx();
                GetComponent<DialogueObjectTrigger>().Disable();
            }
        }
    }

    #region STRUCTS
    [System.Serializable]
    public struct AnimatorTrigger {
        public Animator animator;
        public float startTime;
        public string animationName;
    }
    #endregion

}
