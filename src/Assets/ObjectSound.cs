/*
 * Copies SoundManager.globalSoundsVolume into this object's AudioSource every frame.
 */
using EazyTools.SoundManager;
using UnityEngine;

public class ObjectSound : MonoBehaviour
{
    void Update() {
        GetComponent<AudioSource>().volume = SoundManager.globalSoundsVolume;
    }
}
