/*
 * Runs the start screen. After the main animation's current state ends, it reveals three eye
 * objects half a second apart. It cycles the language with wrap-around and moves to the next scene
 * on Return, keypad Enter or the A button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
public class StartAnimManager : MonoBehaviour
{
    public GameObject[] Eyes;
    public Animator MainAnim;
    public TextMeshPro langText;
    int langIndex;
    void Start()
    {
        StartCoroutine(Delay());
        langIndex = (int)LanguageScript.currentLanguage;
        langText.text = PlayerPrefs.GetString("language");
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(MainAnim.GetCurrentAnimatorStateInfo(0).length + 0.1f);
        Eyes[0].SetActive(true);
        yield return new WaitForSeconds(.5f);
        Eyes[1].SetActive(true);
        yield return new WaitForSeconds(.5f);
        Eyes[2].SetActive(true);
    }

    public void ChangeLanguage(int val)
    {
        langIndex += val;
        // With three languages, index 2 plus 1 wraps to 0, and 0 minus 1 wraps to 2.
        if (langIndex >= LanguageScript.NumberOfLanguages())
        {
            langIndex = 0;
        }
        if(langIndex < 0)
        {
            langIndex = LanguageScript.NumberOfLanguages() - 1;
        }
        // The enum value's name is shown on screen, and the value itself is passed to
        // LanguageScript.
        Language curLanguage = (Language)langIndex;
        langText.text = curLanguage.ToString();
        LanguageScript.ChangeLanguage(curLanguage);
    }
    public void Load()
    {
        SceneLoader.LoadNextScene();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetButtonDown("A"))
        {
            SceneLoader.LoadNextScene();
        }
    }
}
