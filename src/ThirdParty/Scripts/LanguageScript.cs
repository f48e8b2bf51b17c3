using UnityEngine;

// our list of selectable languages, need one line per new language added
public enum Language {english, spanish, dutch}

/// <summary>
/// Init runs once when the class is first touched. A stored string that is no enum name makes
/// Enum.Parse throw and fails type initialization.
/// </summary>
public static class LanguageScript{

	// This function returns an initialized new langauge to be used to start the game smoothly
	private static Language Init(){
        
        // Here we check if the PlayerPrefs save string doesn't exist (size == 0)
		if(PlayerPrefs.GetString ("language").Length==0){
            
            // if it doesn't we set the default to english...
			PlayerPrefs.SetString ("language", "english");
            Debug.Log("Null playerpref");
        }
        // and we parse the language name from the PlayerPrefs
        // we parse it because PlayerPrefs can only save strings, but ideally we'd want to work with our enum
        return (Language)System.Enum.Parse(typeof(Language),PlayerPrefs.GetString("language"));
	}

    // this variable keeps our current language, it is initialized right from the start from the saved language
    public static Language currentLanguage = Init();

    // This function just counts the number of entries in our language enum, useful for iterating through all the languages
    public static int NumberOfLanguages()
    {
        return System.Enum.GetNames(typeof(Language)).Length;
    }

    // delegate and event to enable syncronized change of language
    public delegate void LanguageDelegate();
    /// <summary>
    /// Static event: subscribers stay referenced until they unsubscribe, as LocalizationController
    /// does in OnDisable.
    /// </summary>
    public static event LanguageDelegate languageChanged;

    public static void LanguageChanged()
    {
        if (languageChanged != null)
            languageChanged();
    }

    // This function take as an argument a value of type language and changes the current language accordingly
    public static void ChangeLanguage(Language lng)
    {
        // sets our current language to the one that we pass as an argument
        currentLanguage = lng;
        // we save the current language in the PlayerPrefs file
        PlayerPrefs.SetString("language", lng.ToString());
        // Raised after both the field and PlayerPrefs hold the new value, so handlers reading
        // either see it.
        LanguageChanged();
    }
}
