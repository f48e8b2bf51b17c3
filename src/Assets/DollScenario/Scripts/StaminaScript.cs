/*
 * Shows a stamina bar whose Image fillAmount is the player's stamina. BurnStamina lowers it at a
 * per-second rate, and each frame HandleStaminaBar refills it. It marks the player tired when the
 * bar is empty and clears that above 0.6. It shows the bar when it drops below full and hides it
 * again at 0.99 or more, and while the player is tired it tints the bar toward red.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaminaScript : MonoBehaviour
{
    public static StaminaScript instance;
    public Image staminaBar;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Refill rate per second; at 0.06 the bar goes from empty to full in about 16.7 s.
    /// </summary>
    float incVal = 0.06f;
    /// <summary>
    /// Makes the Show and Hide animations play once per drop and recovery instead of every frame.
    /// </summary>
    bool isFull = true;

    // Start is called before the first frame update
    void Start()
    {
        staminaBar.GetComponent<Animator>().Play("Hidden");
    }

    // Update is called once per frame
    void Update()
    {
        HandleStaminaBar();
    }

    void HandleStaminaBar()
    {
        // Nothing runs until a PlayerController exists.
        if (PlayerController.instance == null) { return; }

        if(staminaBar.fillAmount <= 0)
        {
            if (PlayerController.instance.isTired == false)
            {
                PlayerController.instance.GetTired();
            }
        }

        if (staminaBar.fillAmount >= 0.99f)
        {
            if (isFull == false)
            {
                isFull = true;
                staminaBar.GetComponent<Animator>().Play("Hide");
            }
        }

        // Tiredness clears at 0.6, not at full, so a tired player must recover past 60 percent.
        if (staminaBar.fillAmount > 0.6f)
        {
            PlayerController.instance.isTired = false;
        }

        if (staminaBar.fillAmount <= 1)
        {
            if (isFull)
            {
                if (staminaBar.fillAmount < 0.99)
                {
                    isFull = false;
                    staminaBar.GetComponent<Animator>().Play("Show");
                }
            }

            StopAllCoroutines();
            if (PlayerController.instance.isTired)
            {
                staminaBar.fillAmount += incVal * Time.deltaTime;
            }
            else
            {
                staminaBar.fillAmount += incVal * Time.deltaTime;
            }
        }

        if (PlayerController.instance.isTired)
        {
            // Lerp by Time.deltaTime closes part of the remaining colour gap each frame, so the
            // tint eases in rather than switching.
            staminaBar.color = Color.Lerp(staminaBar.color, Color.red, Time.deltaTime);
        }
        else
        {
            staminaBar.color = Color.Lerp(staminaBar.color, Color.white, Time.deltaTime);
        }
    }

    System.Collections.IEnumerator HideBar()
    {

        Debug.Log("HIDE");
        isFull = true;
        yield return new WaitForSeconds(1);

        staminaBar.GetComponent<Animator>().Play("Hide");
    }

    /// <summary>
    /// val is a per-second rate scaled by this frame's deltaTime, so this is called every frame
    /// while stamina is used. Image clamps fillAmount to the 0..1 range.
    /// </summary>
    public void BurnStamina(float val)
    {
        staminaBar.fillAmount -= val * Time.deltaTime;
    }
}
