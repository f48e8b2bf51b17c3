/*
 * Holds the player's flashlight, inventory and caught sound clips behind a static instance, so
 * other scripts such as Inventory can play them through JamesSFXs.instance. Each method plays one
 * assigned clip through SoundManager.
 */
using UnityEngine;

/// <summary>
/// Here are all the sfx that are inside the inventory
/// </summary>
public class JamesSFXs : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; the last instance to wake replaces any earlier one.
    /// </summary>
    public static JamesSFXs instance;

    public AudioClip ToggleFlashLight;
    public AudioClip ToggleInventory;
    public AudioClip ScrollInventory;
    public AudioClip UseItemInventory;
    public AudioClip JamesCaughtByPako;

    private void Awake()
    {
        instance = this;
    }

    public void PlayToggleFlashlight()
    {
        EazyTools.SoundManager.SoundManager.PlaySound(ToggleFlashLight);
    }

    public void PlayToggleInventory()
    {
        EazyTools.SoundManager.SoundManager.PlaySound(ToggleInventory);
    }

    public void PlayScrollInventory()
    {
        EazyTools.SoundManager.SoundManager.PlaySound(ScrollInventory);
    }

    public void PlayUseItemInventory()
    {
        EazyTools.SoundManager.SoundManager.PlaySound(UseItemInventory);
    }

    public void PlayJamesCaughtByPako()
    {
        EazyTools.SoundManager.SoundManager.PlaySound(JamesCaughtByPako);
    }
}
