/*
 * Runs the opening demo menu: it starts the menu music, fades in a flashlight hint after 2.5 s,
 * and shows a selection screen whose two options each lead to a confirmation prompt. Each step
 * plays a state on the SelectionMenu animator, and a coroutine waits for that state's length
 * before swapping objects and moving focus to a button found by name. Confirming option 1 reveals
 * the main menu, while confirming option 2 clears the stored scenario and reloads Menu_Demo.
 * continuebutton stores "Continue" and loads Demo_Extended after a fade.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using EazyTools.SoundManager;
using UnityEngine.EventSystems;

public class Demo_Menu_Manager : MonoBehaviour
{
    public Animator FadeScreen, SelectionMenu, MainMenu;
    public GameObject OBJ, OBJ1, FlashLight_Tutorial, Yes1;
    int opt;
    public AudioClip music;
    public AudioClip buttonClick;

    int nochioce;

    // Use this for initialization
    void Start()
    {
        SoundManager.PlayMusic(music, 1, true, false, 4, 4);

        StartCoroutine(TutorialDelay());
    }

    public void SelectOption(int i){
        SelectionMenu.Play("Options_Fade_Out");
        // opt carries the choice, 1 or 2, to Delay, which picks the matching confirmation prompt.
        opt = i;
        StartCoroutine(Delay());
    }

    /// <summary>
    /// Any i other than 1 or 2 plays no animation but still returns to the options through Delay2.
    /// </summary>
    public void SelectChoiceNo(int i)
    {
        if(i == 1)
        {
            SelectionMenu.Play("Sure_Check01_FadeOut");
        }else if(i == 2)
        {
            SelectionMenu.Play("Sure_Check02_FadeOut");
        }
        StartCoroutine(Delay2());
    }

    /// <summary>
    /// For any other i, opt keeps its earlier value and Delay3 acts on that.
    /// </summary>
    public void SelectChoiceYes(int i)
    {

        if (i == 1)
        {
            SelectionMenu.Play("Sure_Check01_FadeOut");
            opt = 1;
        }
        else if (i == 2)
        {
            SelectionMenu.Play("Sure_Check02_FadeOut");
            opt = 2;
        }
        StartCoroutine(Delay3());
    }

    IEnumerator Delay()
    {
        // Waits the reported length of the current SelectionMenu state before hiding the option
        // objects OBJ and OBJ1.
        yield return new WaitForSeconds(SelectionMenu.GetCurrentAnimatorStateInfo(0).length);
        OBJ.SetActive(false);
        OBJ1.SetActive(false);
        if (opt == 1)
        {
            SelectionMenu.Play("Sure_Check01_FadeIn");
            yield return new WaitForSeconds(0.5f);
            // The half-second wait lets the prompt fade in before focus moves to the Yes button,
            // found by its scene name.
            UnityEngine.EventSystems.EventSystem.current.GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(GameObject.Find("Yes1"));
        }else if(opt == 2)
        {
            SelectionMenu.Play("Sure_Check02_FadeIn");
            yield return new WaitForSeconds(0.5f);
            UnityEngine.EventSystems.EventSystem.current.GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(GameObject.Find("Yes2"));
        }
    }

    IEnumerator Delay2()
    {
        yield return new WaitForSeconds(SelectionMenu.GetCurrentAnimatorStateInfo(0).length);
        OBJ.SetActive(true);
        OBJ1.SetActive(true);
        SelectionMenu.Play("Options_Fade_In");

        UnityEngine.EventSystems.EventSystem.current.GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(GameObject.Find("btn_playedBefore"));
    }

    IEnumerator Delay3()
    {
        yield return new WaitForSeconds(SelectionMenu.GetCurrentAnimatorStateInfo(0).length);
        if (opt == 1)
        {
            MainMenu.gameObject.SetActive(true);

            MainMenu.Play("Show");
            yield return new WaitForSeconds(0.5f);
            UnityEngine.EventSystems.EventSystem.current.GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(GameObject.Find("btn_newGame"));
        }
        else if (opt == 2)
        {
            FadeScreen.Play("FadeIn");
            yield return new WaitForSeconds(FadeScreen.GetCurrentAnimatorStateInfo(0).length);
            DontDestroy.Instance.Scenario = string.Empty;

            SceneManager.LoadScene("Menu_Demo");
        }
    }

    public void continuebutton()
    {
        DontDestroy.Instance.Scenario = "Continue";
        StartCoroutine(LoadSceneDelay());
    }

    /// <summary>
    /// The 1.5 s lead-in plus the 3 s fade make 4.5 s from the click to the scene load.
    /// </summary>
    IEnumerator LoadSceneDelay(){
        yield return new WaitForSeconds(1.5f);
        FadeScreen.Play("FadeIn");
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("Demo_Extended");
    }

    public void ButtonClickSound()
    {
        SoundManager.PlayUISound(buttonClick);
    }

    IEnumerator TutorialDelay()
    {
        yield return new WaitForSeconds(2.5f);
        FlashLight_Tutorial.GetComponent<Animator>().Play("FadeSlow");
    }
}
