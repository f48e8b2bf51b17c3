/*
 * Sets the text of listed UI Text or TextMeshPro objects from each item's English, Spanish or
 * Dutch string, chosen by LanguageScript.currentLanguage. It applies on Start, whenever
 * LanguageScript raises languageChanged while this is enabled, and again every frame in Update.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LocalizationController : MonoBehaviour {

    [Serializable]
    public struct LocItem
    {
        public GameObject obj;                      
        public string ENGLISH;
        public string SPANISH;
        public string DUTCH;
    }

    public List<LocItem> items;



	void OnEnable () {
        // Subscribing in OnEnable and unsubscribing in OnDisable stops the static event from
        // calling a disabled or destroyed controller.
        LanguageScript.languageChanged += ApplyLocalization;
    }

    void OnDisable()
    {
        LanguageScript.languageChanged -= ApplyLocalization;
    }
	
    void Start(){
        ApplyLocalization();
    }

    // the delegated function for changing the localization
    public void ApplyLocalization()
    {
        // A language with no case leaves every text as it is.
        switch (LanguageScript.currentLanguage)
        {
            case Language.english:
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        ApplyText(items[i].obj, items[i].ENGLISH);
                    }
                    break;
                }
            case Language.spanish:
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        ApplyText(items[i].obj, items[i].SPANISH);
                    }
                    break;
                }
            case Language.dutch:
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        ApplyText(items[i].obj, items[i].DUTCH);
                    }
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    void Update()
    {
        ApplyLocalization();
    }


    /// <summary>
    /// Null objects are skipped. An object with both component types gets both set, and one with
    /// neither is left alone.
    /// </summary>
    public void ApplyText(GameObject obj, string txt)
		{
        if (obj == null)
        {
            return;
        }
        
        // check if its a UI text component
			if(obj.GetComponent<UnityEngine.UI.Text>()){
				obj.GetComponent<UnityEngine.UI.Text>().text=txt;
			}
        
        // or check if its a 3D text component
			if(obj.GetComponent<TMPro.TextMeshPro>()){
				obj.GetComponent<TMPro.TextMeshPro>().text = txt;
			}

		
	}
}
