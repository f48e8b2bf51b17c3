/*
 * Plays action sound effects through SoundManager and changes the player's flashlight state via
 * the shared PlayerController instance. Each public method is parameterless, plays one assigned
 * clip or makes one flashlight change, and keeps no state of its own.
 */
using EazyTools.SoundManager;
using UnityEngine;

public class AxingSound : MonoBehaviour
{
    public AudioClip AxingSfx;
    public AudioClip CrowBarSfx;
    public AudioClip StompSfx;
    public AudioClip PaddleSwingSfx;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayAxingSfx()
    {
        SoundManager.PlaySound(AxingSfx);
    }

    /// <summary>
    /// Turns the flashlight off by writing PlayerController's fields directly: hides the object,
    /// marks it unequipped and lets the player equip it again.
    /// </summary>
    public void DisableFlashLight()
    {
        Debug.Log("XX");
        PlayerController.instance.flashlightObject.SetActive(false);
        PlayerController.instance.canEquipFlashlight = true;
        PlayerController.instance.flashlightEquiped = false;
    }

    /// <summary>
    /// Unlike DisableFlashLight, leaves the shutdown entirely to
    /// PlayerController.ForceDeActiveFlashLight.
    /// </summary>
    public void DeactiveFlashLight()
    {
        PlayerController.instance.ForceDeActiveFlashLight();
    }

    public void PlayStompSfx()
    {
        SoundManager.PlaySound(StompSfx);
    }

    public void PlayPaddleSwingSfx()
    {
        SoundManager.PlaySound(PaddleSwingSfx);
    }

    public void PlayCrowBarSfx()
    {
        SoundManager.PlaySound(CrowBarSfx);
    }
}
