/*
 * Drives the main menu, where each panel in menuObjects is opened or closed by TriggerMenuObject
 * and the matching button in menuButtons is recoloured while its panel is open. The canPress flag
 * blocks new presses until a show or hide sequence finishes. NewGame hides the open panels and the
 * main panel and then hands off to menuJames. ChangeScene fades to black and loads a scene by
 * name, and ChangeLanguage steps through the languages with wrap-around.
 */
using UnityEngine;
using System.Collections;

public class MainMenuManager : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake; if several instances wake, the last one wins.
    /// </summary>
    public static MainMenuManager instance;

    [SerializeField]
    private GameObject mainObject;
    [SerializeField]
    private GameObject blackFadeScreen;
    /// <summary>
    /// menuObjects and menuButtons are paired by index. Each panel needs an Animator with a "Hide"
    /// state, and its controller must hold at least two clips, because the hide wait reads the
    /// second one.
    /// </summary>
    public GameObject[] menuObjects;
    public UnityEngine.UI.Button[] menuButtons;
    public MenuJames menuJames;

    [Space(50)]
    [Header("Active Color")]
    [SerializeField]
    private UnityEngine.UI.ColorBlock defaultBlock;
    [Header("InActive Color")]
    [SerializeField]
    private UnityEngine.UI.ColorBlock highlightBlock;

    private MainMenuSoundLibrary soundLibrary;

    /// <summary>
    /// Cleared when a toggle or NewGame starts, and set again only when a toggle coroutine ends.
    /// </summary>
    public bool canPress = true;

    void Awake()
    {
        instance = this;
    }

    public void TriggerMenuObject(int index)
    {
        if (canPress)
        {
            canPress = false;
            ButtonClickSound();
            // An open panel is closed; a closed one is opened, which first closes any other open
            // panel.
            if(menuObjects[index].activeSelf)
            {
                StartCoroutine(TriggerMenuDelay(index, false));
            }
            else
            {
                StartCoroutine(TriggerMenuDelay(index, true));
            }
        }
    }

    IEnumerator TriggerMenuDelay(int index, bool show)
    {
        RuntimeAnimatorController rn = menuObjects[index].GetComponent<Animator>().runtimeAnimatorController;
        if (show)
        {
            // Open panels are hidden one after another, each waiting its own clip[1] length plus
            // 0.1 s. For example, opening panel 2 while panel 0 is open waits panel 0's hide
            // length plus 0.1 s before panel 2 appears.
            foreach(GameObject g in menuObjects)
            {
                if(g.activeSelf)
                {
                    RuntimeAnimatorController r = g.GetComponent<Animator>().runtimeAnimatorController;
                    g.GetComponent<Animator>().Play("Hide");
                    yield return new WaitForSeconds(r.animationClips[1].length + 0.1f);
                    g.SetActive(false);
                }
            }
            menuObjects[index].SetActive(true);
            HighlightButton(index);
            canPress = true;
        }

        else
        {
            ResetColors();
            menuObjects[index].GetComponent<Animator>().Play("Hide");
            yield return new WaitForSeconds(rn.animationClips[1].length + 0.1f);
            menuObjects[index].SetActive(false);
            canPress = true;
        }
    }

    void HighlightButton(int i)
    {
        ResetColors();
        menuButtons[i].colors = highlightBlock;
        // Turning enabled off and on makes the Selectable redraw at once with the new ColorBlock.
        menuButtons[i].enabled = false;
        menuButtons[i].enabled = true;
    }

    void ResetColors()
    {
        foreach(UnityEngine.UI.Button b in menuButtons)
        {
            b.colors = defaultBlock;
            b.enabled = false;
            b.enabled = true;
        }
    }

    void ButtonClickSound()
    {
        soundLibrary.ButtonClickSound();
    }

    //===Language===


    public UnityEngine.UI.Text langText;
    private int langIndex;

    void Start()
    {
        soundLibrary = gameObject.GetComponent<MainMenuSoundLibrary>();
        // langIndex starts from the current language so the arrows step from it, while the label
        // text comes from the "language" PlayerPrefs string.
        langIndex = (int)LanguageScript.currentLanguage;
        langText.text = PlayerPrefs.GetString("language");
    }

    public void NewGame()
    {
        if(canPress)
        {
            canPress = false;
            ButtonClickSound();
            StartCoroutine(HideTheMenu());
        }
    }

    IEnumerator HideTheMenu()
    {
        // Each open panel closes in its own coroutine, running alongside the main panel's hide.
        // The 1 s wait is fixed and not tied to those animations.
        for (int i = 0; i < menuObjects.Length; i++)
        {
            if (menuObjects[i].activeSelf)
            {
                StartCoroutine(TriggerMenuDelay(i, false));
            }
        }

        mainObject.GetComponent<Animator>().Play("Hide");
        yield return new WaitForSeconds(1f);

        menuJames.EnableFalling();
    }

    /// <summary>
    /// Plays the camera transition and stops the music. After 4 s it fades to black, and 0.5 s
    /// later it loads scene index 0 through SceneLoader.
    /// </summary>
    IEnumerator LowerDownTheCamera()
    {
        Camera.main.GetComponent<Animator>().Play("TransitToNewLevel");
        soundLibrary.EndMusic();
        yield return new WaitForSeconds(4f);
        blackFadeScreen.GetComponent<Animator>().Play("FadeIn");
        yield return new WaitForSeconds(0.5f);
        SceneLoader.Load(0);
    }

    /// <summary>
    /// Adds val and wraps the result. With 3 languages, index 2 + 1 becomes 0 and 0 - 1 becomes 2.
    /// </summary>
    public void ChangeLanguage(int val)
    {
        langIndex += val;

        if (langIndex >= LanguageScript.NumberOfLanguages())
        {
            langIndex = 0;
        }

        if (langIndex < 0)
        {
            langIndex = LanguageScript.NumberOfLanguages() - 1;
        }
        Language curLanguage = (Language)langIndex;
        langText.text = curLanguage.ToString();
        LanguageScript.ChangeLanguage(curLanguage);
    }

    public void ChangeScene(string scene)
    {
        StartCoroutine(ChangeSceneDelay(scene));
    }

    IEnumerator ChangeSceneDelay(string scene)
    {
        blackFadeScreen.GetComponent<Animator>().Play("FadeIn");
        yield return new WaitForSeconds(0.6f);
        SceneLoader.Load(scene);
    }

    public void ExitGame()
    {
        ButtonClickSound();
        Application.Quit();
    }

    public void ApplyMenuChanges()
    {
        TriggerMenuObject(1);
        // After toggling panel 1, focus moves to the object named btn_options so keyboard or
        // gamepad navigation resumes there. If no object has that name, Find returns null and
        // nothing is selected.
        UnityEngine.EventSystems.EventSystem.current.GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(GameObject.Find("btn_options"));
    }
}
