/*
 * Tests the pause menu, the main menu, the credits panel, UI navigation limits and the demo menu
 * in scenes built in code with the Scene helpers. Each test calls Reset and creates the objects a
 * component needs. With then sets the component's fields by name, and the test drives it through
 * simulated presses or direct calls. Engine.Run and Engine.Step advance time before the asserts
 * check active flags, animator states, time scale, focus and the loaded scene. Any scene a test
 * expects to load is added to Engine.BuildScenes before the step that loads it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EazyTools.SoundManager;
using Xunit;
using static Scene;

public class MenuTests
{
    /// <summary>
    /// Whatever the EventSystem has selected; the tests use this to check which button a menu
    /// focused.
    /// </summary>
    static GameObject Selected() { return EventSystem.current.currentSelectedGameObject; }
    static Slider Slider(string name) { return Make(name).AddComponent<Slider>(); }
    /// <summary>
    /// Name of the active scene, checked after a fade has had time to finish loading.
    /// </summary>
    static string Loaded() { return SceneManager.GetActiveScene().name; }

    [Fact]
    public void J15_PausingHoldsTimeAndJamesTillContinue()
    {
        Reset();
        PlayerController james = James();
        Make("EventSystem").AddComponent<EventSystem>();
        // The three panels are created inactive, so the asserts can see the pause menu turn them
        // on.
        GameObject menu = Make("PauseMenu", null, false), options = Make("Options", null, false), controls = Make("Controls", null, false);
        GameObject cont = Make("btn_continue");
        cont.AddComponent<Button>();
        // The panels get animators so their Hide states can be checked with Is.
        foreach (GameObject g in new[] { menu, options, controls }) g.Anim();
        // With assigns the listed objects to the PauseMenu fields of the same names.
        PauseMenu pause = Make("Pause").With<PauseMenu>(("Options", options), ("Controls", controls), ("PauseMenuObject", menu), ("ContinueButton", cont));
        // The volume preference is stored before PauseMenuSounds exists, so the Step below must
        // copy 0.4 into its slider and into the global music volume.
        PlayerPrefs.SetFloat("MusicVolume", 0.4f);
        SoundManager.PlayMusic(Clip("theme", 60), 1, true, false);
        PauseMenuSounds sounds = Make("Sounds").With<PauseMenuSounds>(("musicSlider", Slider("music")), ("sfxSlider", Slider("sfx")));
        Engine.Step();
        Assert.Equal(0.4f, sounds.musicSlider.value);
        Assert.Equal(0.4f, SoundManager.globalMusicVolume);

        // Escape pauses: the menu opens, timeScale drops to 0, the continue button takes focus,
        // and movement, the flashlight and the inventory are all blocked.
        Press(KeyCode.Escape);
        Assert.True(menu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(cont, Selected());
        Assert.False(james.canMove || james.canEquipFlashlight || Inventory.instance.CanEnableInventory);
        pause.TriggerOptions();
        Assert.True(options.activeSelf);
        // Moving to controls first plays Hide on the options panel; it only goes inactive after
        // Engine.Run(0.4f), even though timeScale is still 0.
        pause.TriggerControls();
        Assert.True(options.Is("Hide"));
        Engine.Run(0.4f);
        Assert.False(options.activeSelf);
        Assert.True(controls.activeSelf);
        // The test calls MusicVolume after moving the slider. It then checks the saved preference
        // and looks for an AudioSource playing theme at 0.8.
        sounds.musicSlider.value = 0.8f;
        sounds.MusicVolume();
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.Contains(Resources.FindObjectsOfTypeAll(typeof(AudioSource)).Cast<AudioSource>(), s => s.clip && s.clip.name == "theme" && s.volume == 0.8f);

        // The Start button resumes play. Movement returns at once, the controls panel closes after
        // 0.6 s, and the pause menu plays PauseMenuHide before it goes inactive and timeScale is
        // back to 1.
        Press("Start");
        Assert.True(james.canMove);
        Engine.Run(0.6f);
        Assert.False(controls.activeSelf);
        Assert.True(menu.Is("PauseMenuHide"));
        Engine.Run(1.5f);
        Assert.False(menu.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // From a second pause, OnMenuButton loads Demo_Extended_Menu once 1.5 s have run.
        Engine.BuildScenes.Add("Demo_Extended_Menu");
        Press(KeyCode.Escape);
        pause.OnMenuButton();
        Engine.Run(1.5f);
        Assert.Equal("Demo_Extended_Menu", Loaded());
    }

    /// <summary>
    /// Builds the main menu shared by the J16 tests. Two submenus have Show 0.5 and Hide 0.4
    /// animator entries, and there is an inactive MenuJames, a fade screen, and a sound library
    /// with sliders and a menu clip. A MainMenuManager is wired to all of them. The MainMenu and
    /// MenuJames objects are activated only after every field is set, and one Step runs before
    /// returning.
    /// </summary>
    static MainMenuManager MainMenu(out GameObject[] menus, out MenuJames menuJames)
    {
        Make("EventSystem").AddComponent<EventSystem>();
        MainCamera();
        menus = new[] { Make("Play", null, false), Make("Options", null, false) };
        foreach (GameObject m in menus) m.Anim(("Show", 0.5f), ("Hide", 0.4f));
        GameObject jamesObj = Make("MenuJames", null, false);
        jamesObj.Anim();
        menuJames = jamesObj.AddComponent<MenuJames>();
        GameObject main = Make("MainMenu", null, false), fade = Make("Fade");
        fade.Anim();
        main.AddComponent<MainMenuSoundLibrary>();
        main.GetComponent<MainMenuSoundLibrary>().musicSlider = Slider("music");
        main.GetComponent<MainMenuSoundLibrary>().sfxSlider = Slider("sfx");
        main.GetComponent<MainMenuSoundLibrary>().music = Clip("menu", 60);
        // The red normal colour in highlightBlock lets J16 check that opening a submenu recolours
        // its button.
        MainMenuManager manager = main.With<MainMenuManager>(("mainObject", Make("Main").Anim().gameObject), ("blackFadeScreen", fade), ("menuObjects", menus),
            ("menuButtons", new[] { Make("btn_play").AddComponent<Button>(), Make("btn_options").AddComponent<Button>() }),
            ("menuJames", menuJames), ("highlightBlock", new ColorBlock { normalColor = Color.red }), ("langText", Make("Lang").AddComponent<Text>()));
        // Activation comes after the fields are set, so the components start with their references
        // in place.
        main.SetActive(true);
        jamesObj.SetActive(true);
        Engine.Step();
        return manager;
    }

    [Fact]
    public void J16_NewGameDropsJamesAndLowersTheCameraIntoTheIntro()
    {
        Reset();
        Engine.BuildScenes.Add("Chapter_000_Intro");
        MainMenuManager manager = MainMenu(out GameObject[] menus, out MenuJames menuJames);
        Assert.True(SoundManager.HasMusic("menu"));
        // Opening menu 0 activates it and gives its button the red highlight.
        manager.TriggerMenuObject(0);
        Assert.True(menus[0].activeSelf);
        Assert.Equal(Color.red, manager.menuButtons[0].colors.normalColor);

        // NewGame closes every submenu within a second and sets MenuJames's Fall flag. After that,
        // RandomRepeat followed by five seconds must not land him in any Climb state.
        manager.NewGame();
        Engine.Run(1);
        Assert.True(menus.All(m => !m.activeSelf));
        Assert.True(menuJames.GetComponent<Animator>().GetBool("Fall"));
        menuJames.RandomRepeat();
        Engine.Run(5);
        Assert.False(menuJames.GetComponent<Animator>().Is("Climb1") || menuJames.GetComponent<Animator>().Is("Climb2") || menuJames.GetComponent<Animator>().Is("Climb3"));

        // TriggerNewGame starts the camera's TransitToNewLevel animation and stops the menu music
        // at once; the intro scene is loaded 4.5 s later.
        menuJames.TriggerNewGame();
        Assert.True(Camera.main.gameObject.Is("TransitToNewLevel"));
        Assert.False(SoundManager.HasMusic("menu"));
        Engine.Run(4.5f);
        Assert.Equal("Chapter_000_Intro", Loaded());
    }

    [Fact]
    public void J16_SubMenusSwapAndCloseLanguagesCycleAndExitQuits()
    {
        Reset();
        LanguageScript.ChangeLanguage(Language.english);
        MainMenuManager manager = MainMenu(out GameObject[] menus, out MenuJames menuJames);
        // Without NewGame, five idle seconds put MenuJames into one of the three Climb states.
        Engine.Run(5);
        Assert.Contains(new[] { "Climb1", "Climb2", "Climb3" }, c => menuJames.GetComponent<Animator>().Is(c));

        // Opening menu 1 while menu 0 is open hides menu 0 first. Menu 1 only activates once the
        // 0.5 s Hide has run.
        manager.TriggerMenuObject(0);
        manager.TriggerMenuObject(1);
        Assert.False(menus[1].activeSelf);
        Assert.True(menus[0].Is("Hide"));
        Engine.Run(0.5f);
        Assert.False(menus[0].activeSelf);
        Assert.True(menus[1].activeSelf);
        // ApplyMenuChanges closes the open submenu and hands focus back to that submenu's button.
        manager.ApplyMenuChanges();
        Assert.Equal(manager.menuButtons[1].gameObject, Selected());
        Engine.Run(0.5f);
        Assert.False(menus[1].activeSelf);

        // These asserts fix the order dutch, english, spanish. From english, −1 gives dutch, then
        // +1 twice gives spanish, which is saved under language and made current.
        manager.ChangeLanguage(-1);
        Assert.Equal("dutch", manager.langText.text);
        manager.ChangeLanguage(1);
        manager.ChangeLanguage(1);
        Assert.Equal("spanish", PlayerPrefs.GetString("language"));
        Assert.Equal(Language.spanish, LanguageScript.currentLanguage);

        // ExitGame must mark the application as quitting; separately, ResetScene on the sound
        // library loads Start_Demo.
        manager.ExitGame();
        Assert.True(Application.quit);
        Engine.BuildScenes.Add("Start_Demo");
        manager.GetComponent<MainMenuSoundLibrary>().ResetScene();
        Assert.Equal("Start_Demo", Loaded());
    }

    [Fact]
    public void J16_CreditsShowOneAtATimeAndNavigationIsExplicit()
    {
        Reset();
        // Three credits with a 0.5 s Hide entry, shown by a panel whose TimeDelay is 2 s.
        Animator[] credits = Enumerable.Range(0, 3).Select(i => Make("Credit" + i).Anim(("Hide", 0.5f))).ToArray();
        GameObject panel = Make("Credits", null, false);
        Credits_Menu menu = panel.With<Credits_Menu>(("CreditObjects", credits), ("TimeDelay", 2f));
        // Enabling the panel shows only the first credit.
        panel.SetActive(true);
        Assert.Equal(new[] { true, false, false }, credits.Select(c => c.gameObject.activeSelf));
        // After the 2 s delay the first credit plays Hide. By 0.8 s later the second credit is the
        // only one showing.
        Engine.Run(2);
        Assert.True(credits[0].Is("Hide"));
        Engine.Run(0.8f);
        Assert.Equal(new[] { false, true, false }, credits.Select(c => c.gameObject.activeSelf));
        // HideCredits turns the current credit off within 0.4 s.
        menu.HideCredits();
        Engine.Run(0.4f);
        Assert.False(credits[1].gameObject.activeSelf);

        Button back = Make("btn_back").AddComponent<Button>();
        Slider volume = Make("slider", null, false).AddComponent<Slider>();
        // Restrict_UI_Navigation must switch the slider to Explicit navigation with these up and
        // down targets, leaving left empty.
        volume.gameObject.With<Restrict_UI_Navigation>(("OnUpObject", back.gameObject), ("OnDownObject", Make("slider2").AddComponent<Slider>().gameObject));
        volume.gameObject.SetActive(true);
        Engine.Step();
        Assert.Equal(Navigation.Mode.Explicit, volume.navigation.mode);
        Assert.Equal(back, volume.navigation.selectOnUp);
        Assert.Equal("slider2", volume.navigation.selectOnDown.name);
        Assert.Null(volume.navigation.selectOnLeft);
    }

    [Fact]
    public void J17_TheDemoMenuAsksBeforeItActsAndContinues()
    {
        Reset();
        Engine.BuildScenes.AddRange(new[] { "Menu_Demo", "Demo_Extended" });
        Make("EventSystem").AddComponent<EventSystem>();
        // DontDestroy carries Scenario across loads. It starts as Woods, so clearing it on the
        // new-game path can be seen.
        Make("DontDestroy").AddComponent<DontDestroy>().Scenario = "Woods";
        GameObject obj = Make("OBJ"), obj1 = Make("OBJ1"), yes1 = Make("Yes1"), newGame = Make("btn_newGame");
        GameObject selection = null, main = null, tutorial = null;
        // A local builder, so the same wiring can be rebuilt after Menu_Demo reloads. Each call
        // reassigns the captured selection, main and tutorial objects.
        Demo_Menu_Manager Menu()
        {
            GameObject fade = Make("Fade");
            selection = Make("Selection");
            main = Make("Main", null, false);
            tutorial = Make("Tutorial");
            foreach (GameObject g in new[] { fade, main, tutorial }) g.Anim();
            selection.Anim(("Options_Fade_Out", 0.5f), ("Sure_Check01_FadeOut", 0.5f), ("Sure_Check02_FadeOut", 0.5f));
            return Make("Menu").With<Demo_Menu_Manager>(("FadeScreen", fade.GetComponent<Animator>()), ("SelectionMenu", selection.GetComponent<Animator>()),
                ("MainMenu", main.GetComponent<Animator>()), ("OBJ", obj), ("OBJ1", obj1), ("FlashLight_Tutorial", tutorial), ("Yes1", yes1), ("music", Clip("demo", 60)));
        }
        Demo_Menu_Manager menu = Menu();
        // After 2.6 s the demo music is playing and the flashlight tutorial is in FadeSlow.
        Engine.Run(2.6f);
        Assert.True(SoundManager.HasMusic("demo"));
        Assert.True(tutorial.Is("FadeSlow"));

        // Option 1 asks before acting: OBJ and OBJ1 hide, the first sure-check fades in, and Yes1
        // takes focus.
        menu.SelectOption(1);
        Engine.Run(1);
        Assert.False(obj.activeSelf || obj1.activeSelf);
        Assert.True(selection.Is("Sure_Check01_FadeIn"));
        Assert.Equal(yes1, Selected());
        // No returns to the options panel. Yes on check 1 then shows the main menu with
        // btn_newGame focused.
        menu.SelectChoiceNo(1);
        Engine.Run(0.5f);
        Assert.True(obj.activeSelf && selection.Is("Options_Fade_In"));
        menu.SelectChoiceYes(1);
        Engine.Run(1);
        Assert.True(main.activeSelf && main.Is("Show"));
        Assert.Equal(newGame, Selected());

        // Yes on check 2 reloads Menu_Demo and clears Scenario to an empty string.
        menu.SelectChoiceYes(2);
        Engine.Run(1);
        Assert.Equal("Menu_Demo", Loaded());
        Assert.Equal("", DontDestroy.Instance.Scenario);

        // A fresh manager's continuebutton sets Scenario to Continue, and Demo_Extended loads 4.5
        // s later.
        Menu().continuebutton();
        Assert.Equal("Continue", DontDestroy.Instance.Scenario);
        Engine.Run(4.5f);
        Assert.Equal("Demo_Extended", Loaded());
    }
}
