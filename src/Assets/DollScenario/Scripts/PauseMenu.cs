/*
 * Pauses the game on Escape or the Start button: it locks player movement, the flashlight and the
 * inventory, shows the pause panel, focuses Continue and sets Time.timeScale to 0. Continue and
 * Menu first close any open Options or Controls subpanel, then play the pause panel's hide
 * animation and restore time, and Menu also loads the menu scene. Because time is frozen, the
 * waits use WaitForSecondsRealtime. ContinueClicked and MenuClicked record which button started
 * the close, and IsOptionsEnabled lets the Options hide chain into closing the pause panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour {

    public GameObject Options;
    public GameObject Controls;
    public GameObject PauseMenuObject;
    public GameObject ContinueButton;
    bool IsOptionsEnabled;
    bool IsControlsEnabled;
    bool MenuClicked;
    bool ContinueClicked;
    bool ControlsClicked;

    public bool canPress = true;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || (Input.GetButtonDown("Start")))
        {
            // The null check lets this run without an assigned panel.
            if (PauseMenuObject)
            {
                if (!PauseMenuObject.activeInHierarchy)
                {
                    PlayerController.instance.canMove = false;
                    PlayerController.instance.canEquipFlashlight = false;
                    Inventory.instance.CanEnableInventory = false;
                    PauseMenuObject.SetActive(true);
                    ContinueButton.GetComponent<Button>().Select();
                    // OnSelect is called by hand to push the button into its selected visual
                    // state.
                    ContinueButton.GetComponent<Button>().OnSelect(null);
                    Time.timeScale = 0f;
                }

                else
                {
                    // Pressing the pause key again while the menu is open acts like Continue.
                    OnContinueButton();
                }
            }
        }
    }

    public void OnContinueButton()
    {
        PlayerController.instance.canMove = true;
        PlayerController.instance.canEquipFlashlight = true;
        Inventory.instance.CanEnableInventory = true;
        ContinueClicked = true;
        // Trace with Controls open and Options closed: the else branch starts the close at once.
        // PauseMenuDisableDelay then clears IsControlsEnabled before the 0.6 s Controls hide ends,
        // so the close runs only once. With Options open, its 0.4 s hide starts the close instead.
        if (Controls.activeSelf == true)
        {
            IsControlsEnabled = true;
            TriggerControls();
        }
        if (Options.activeSelf == true)
        {
            IsOptionsEnabled = true;
            TriggerOptions();
        }
        else
        {
            StartCoroutine("PauseMenuDisableDelay");
        }
    }

    public void OnMenuButton()
    {
        MenuClicked = true;
        if (Controls.activeSelf == true)
        {
            IsControlsEnabled = true;
            TriggerControls();
        }
        if (Options.activeSelf == true)
        {
            IsOptionsEnabled = true;
            TriggerOptions();
        }
        else
        {
            StartCoroutine("PauseMenuDisableDelay");
        }
    }

    /// <summary>
    /// Opening or closing Options first closes Controls if it is shown, and TriggerControls does
    /// the same in reverse.
    /// </summary>
    public void TriggerOptions()
    {
        if (Controls.activeSelf)
        {
            TriggerControls();
        }

        if (canPress)
        {
            if (Options.activeSelf)
            {
                StartCoroutine(TriggerOptionsDelay(false));
            }
            else
            {
                StartCoroutine(TriggerOptionsDelay(true));
            }
        }
    }

    public void TriggerControls()
    {
        if (Options.activeSelf)
        {
            TriggerOptions();
        }

        if (canPress)
        {
            if (Controls.activeSelf)
            {
                StartCoroutine(TriggerControlsDelay(false));
            }
            else
            {
                StartCoroutine(TriggerControlsDelay(true));
            }
        }
    }

    IEnumerator TriggerOptionsDelay(bool show)
    {
        if (show)
        {
            Options.SetActive(show);
            canPress = true;
        }

        else
        {
            Options.GetComponent<Animator>().Play("Hide");
            // The wait is realtime because scaled waits would never finish while timeScale is 0.
            yield return new WaitForSecondsRealtime(.4f);
            Options.SetActive(show);
            canPress = true;
            // This flag is set only by Continue or Menu, so a plain Options toggle leaves the
            // pause panel open.
            if (IsOptionsEnabled)
            {
                StartCoroutine("PauseMenuDisableDelay");
            }
        }
    }

    IEnumerator TriggerControlsDelay(bool show)
    {
        if (show)
        {
            Controls.SetActive(show);
            canPress = true;
        }

        else
        {
            Controls.GetComponent<Animator>().Play("Hide");
            yield return new WaitForSecondsRealtime(0.6f);
            Controls.SetActive(show);
            canPress = true;
            if (IsControlsEnabled)
            {
                StartCoroutine("PauseMenuDisableDelay");
            }
        }
    }

    IEnumerator PauseMenuDisableDelay()
    {
        IsOptionsEnabled = false;
        IsControlsEnabled = false;

        // Time resumes only after the 1.5 s realtime hide, so the game stays frozen during the
        // animation.
        PauseMenuObject.GetComponent<Animator>().Play("PauseMenuHide");
        yield return new WaitForSecondsRealtime(1.5f);
        Time.timeScale = 1f;

        if (ContinueClicked)
        {
            ContinueClicked = false;
            PauseMenuObject.SetActive(false);
        }
        else if (MenuClicked)
        {
            MenuClicked = false;
            PauseMenuObject.SetActive(false);
            // Menu also deactivates the panel and loads Demo_Extended_Menu by name through
            // SceneLoader.
            SceneLoader.Load("Demo_Extended_Menu");
        }
    }

    public void ApplyOptionsMenuChanges()
    {
        TriggerOptions();
        UnityEngine.EventSystems.EventSystem.current.GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(GameObject.Find("btn_options"));
    }
}
