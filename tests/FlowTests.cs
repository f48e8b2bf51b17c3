using System.Linq;
using EazyTools.SoundManager;
using Com.LuisPedroFonseca.ProCamera2D;
using TMPro;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class FlowTests
{
    static string Loaded() { return SceneManager.GetActiveScene().name; }

    [Fact]
    public void J18_SplashSetsFirstRunVolumesAndTheStartScreenLoadsOn()
    {
        Reset();
        Engine.BuildScenes.AddRange(new[] { "Splash", "Start_Demo", "Menu_Demo" });
        SceneManager.LoadScene("Splash");
        SplashManager splash = Make("Splash").AddComponent<SplashManager>();
        Engine.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("SFXVolume"));
        PlayerPrefs.SetFloat("SFXVolume", 0.9f);
        Make("Splash again").AddComponent<SplashManager>();
        Engine.Step();
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("SFXVolume"));
        splash.ToMainMenu();
        Assert.Equal("Start_Demo", Loaded());

        LanguageScript.ChangeLanguage(Language.dutch);
        GameObject[] eyes = Enumerable.Range(0, 3).Select(i => Make("Eye" + i, null, false)).ToArray();
        StartAnimManager start = Make("Start").With<StartAnimManager>(("Eyes", eyes), ("MainAnim", Make("Logo").Anim(("Intro", 1))),
            ("langText", Make("Lang").AddComponent<TextMeshPro>()));
        start.MainAnim.Play("Intro");
        Engine.Run(1.2f);
        Assert.Equal(new[] { true, false, false }, eyes.Select(e => e.activeSelf));
        Engine.Run(1);
        Assert.True(eyes.All(e => e.activeSelf));
        Assert.Equal("dutch", start.langText.text);
        start.ChangeLanguage(1);
        Assert.Equal("english", PlayerPrefs.GetString("language"));
        Press(KeyCode.KeypadEnter);
        Assert.Equal("Menu_Demo", Loaded());

        SceneLoader.LoadPreviousScene();
        Assert.Equal("Start_Demo", SceneLoader.GetSceneName());
        SceneLoader.ResetScene();
        Assert.Equal("Start_Demo", Loaded());
        Engine.BuildScenes.AddRange(new[] { "Chapter_001_The_Fall", "Chapter_002_Dream" });
        SceneLoader.Load(2);
        Assert.Equal("Chapter_002_Dream", Loaded());
        SceneLoader.Load(7);
        Assert.Equal("Chapter_002_Dream", Loaded());
    }

    [Fact]
    public void J19_TheIntroShowsFourParagraphsThenFadesIntoTheGame()
    {
        Reset();
        Engine.BuildScenes.AddRange(new[] { "Chapter_000_Intro", "Chapter_001_The_Fall" });
        SceneManager.LoadScene(0);
        GameObject bubble = Make("Bubble", null, false), skip = Make("Skip", null, false), fade = Make("FadeBG");
        fade.Anim();
        GameObject intro = Make("Intro", null, false);
        intro.With<Dialogue>(("dialogueObject", bubble), ("text", bubble.AddComponent<TextMeshPro>()), ("textWriteSpeed", 0.001f));
        IntroDialogue dialogue = intro.With<IntroDialogue>(("fadeBG", fade.AddComponent<Image>()), ("skipText", skip.AddComponent<TextMeshPro>()), ("music", Clip("intro", 200)));
        intro.SetActive(true);
        Engine.Run(29);
        Assert.True(SoundManager.HasMusic("intro"));
        Assert.StartsWith("The year is 1992", bubble.GetComponent<TextMeshPro>().text);
        Assert.False(skip.activeSelf);
        Engine.Run(1.05f);
        Assert.True(skip.activeSelf);
        Engine.Run(0.4f);
        Assert.StartsWith("Father, Mother", bubble.GetComponent<TextMeshPro>().text);
        Press("Interact");
        Engine.Run(0.2f);
        Assert.StartsWith("Reports", bubble.GetComponent<TextMeshPro>().text);
        Engine.Run(20);
        Assert.StartsWith("The task", bubble.GetComponent<TextMeshPro>().text);
        Press("A");
        Engine.Run(1);
        Assert.True(fade.Is("FadeIn"));
        Engine.Run(0.5f);
        Assert.Equal("Chapter_001_The_Fall", Loaded());
        Assert.False(SoundManager.HasMusic("intro"));
    }

    static Level1Manager Level(bool startAnimation, out GameObject title)
    {
        title = Make("Title", null, false);
        GameObject level = Make("Level1", null, false);
        Level1Manager manager = level.With<Level1Manager>(("startAnimation", startAnimation), ("chapter_title", title), ("tutorial", Make("Tutorial", null, false)),
            ("waterDripParticle", Make("Drip")), ("jamesIllumination", Make("Light")), ("tutorialFlashLight", Make("TutorialFlash")));
        manager.waterDripParticle.AddComponent<ParticleSystem>();
        manager.jamesIllumination.Anim();
        manager.tutorialFlashLight.Anim();
        level.SetActive(true);
        return manager;
    }

    [Fact]
    public void J20_ChapterOneOpensWithJamesLayingDownThenFreesHim()
    {
        Reset();
        Make("DontDestroy").AddComponent<DontDestroy>();
        PlayerController james = James();
        GameObject cam = Camera.main.gameObject;
        ProCamera2D pro = cam.GetComponent<ProCamera2D>();
        pro.enabled = false;
        Level1Manager level = Level(true, out GameObject title);
        Make("Sounds").With<Level1SoundLibrary>(("bgMusic", Clip("001", 100)), ("environment_random", Clip("wind")));
        Engine.Step();
        Assert.True(level.tutorial.activeSelf);
        Assert.True(james.isLimping);
        Assert.True(SoundManager.HasMusic("001"));

        level.StartGameAnimation();
        level.TriggerFlashLightDemoSprite();
        Assert.False(james.canMove);
        Assert.True(james.transform.GetChild(0).gameObject.Is("Laying_Down"));
        Engine.Run(5);
        Assert.True(level.waterDripParticle.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(level.tutorialFlashLight.Is("FadeSlow"));
        Engine.Run(4);
        Assert.True(james.transform.GetChild(0).gameObject.Is("Stand_Up") && pro.enabled);
        Engine.Run(1);
        Assert.True(title.activeSelf);
        Engine.Run(4);
        Assert.True(level.jamesIllumination.Is("FadeIn"));
        Assert.True(james.canMove && Inventory.instance.CanEnableInventory);
        Assert.False(cam.GetComponent<Animator>().enabled);
        Engine.Run(0.5f);
        Assert.StartsWith("Argh, my leg hurts", Dialogue.instance.text.text);
        Engine.Run(26);
        Assert.True(Playing("wind"));
    }

    [Fact]
    public void J20_SpawnsFollowTheScenarioAcrossLoads()
    {
        Reset();
        Engine.BuildScenes.AddRange(new[] { "Demo_Extended_Menu", "Demo_Extended" });
        PostProcessingProfile[] profiles = Enumerable.Range(0, 5).Select(i => ScriptableObject.CreateInstance<PostProcessingProfile>()).ToArray();
        PlayerController james = null;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            james = James();
            Camera.main.gameObject.AddComponent<PostProcessingBehaviour>();
            Camera.main.gameObject.AddComponent<SwapPostProcessProfile>().Profiles = profiles;
            Level(false, out GameObject title);
            GameObject fade = Make("FadeScreen");
            fade.Anim();
            GameObject[] points = Enumerable.Range(1, 5).Select(i => Make("Spawn" + i, null, false)).ToArray();
            for (int i = 0; i < 5; i++) points[i].transform.position = new Vector3(100 * (i + 1), 0, 0);
            Make("Spawner").With<James_Spawn_Manager>(("Player", james.gameObject), ("SpawnPoint1", points[0]), ("SpawnPoint2", points[1]),
                ("SpawnPoint3", points[2]), ("SpawnPoint4", points[3]), ("SpawnPoint5", points[4]), ("FadeScreen", fade.GetComponent<Animator>()));
            Make("Portal").With<Enter_Portal>(("FadeScreen", fade.GetComponent<Animator>()), ("Portal_Sound", Clip("portal")));
            Engine.Step();
        };
        GameObject keeper = Make("DontDestroy");
        keeper.AddComponent<DontDestroy>().Scenario = "Continue";
        SceneManager.LoadScene("Demo_Extended");
        Assert.Equal(100f, james.transform.position.x);
        Assert.Equal(profiles[4], Camera.main.GetComponent<PostProcessingBehaviour>().profile);
        Assert.True(james.canMove && james.hasFlashlight);

        GameObject.Find("Portal").Enter(james.gameObject);
        Assert.True(Playing("portal"));
        Assert.False(james.canMove);
        Engine.Run(1.02f);
        Assert.Equal("DreamScene", DontDestroy.Instance.Scenario);
        Assert.Equal(200f, james.transform.position.x);
        Assert.Equal(profiles[1], Camera.main.GetComponent<PostProcessingBehaviour>().profile);
        Assert.True(james.transform.GetChild(0).gameObject.Is("Laying_Down"));
        Engine.Run(10.1f);
        Assert.True(james.canMove);

        Make("Second keeper").AddComponent<DontDestroy>();
        Engine.Step();
        Assert.Single(Resources.FindObjectsOfTypeAll(typeof(DontDestroy)));
        foreach ((string scenario, float x) in new[] { ("Woods", 300f), ("Lake", 400f), ("Grave", 500f) })
        {
            DontDestroy.Instance.Scenario = scenario;
            SceneManager.LoadScene("Demo_Extended");
            Assert.Equal(x, james.transform.position.x);
            Assert.Equal(profiles[3], Camera.main.GetComponent<PostProcessingBehaviour>().profile);
        }
        DontDestroy.Instance.Scenario = "";
        SceneManager.LoadScene("Demo_Extended");
        Engine.Run(1);
        Assert.True(GameObject.Find("FadeScreen").Is("FadeOut"));
        Assert.Equal(keeper.GetComponent<DontDestroy>(), DontDestroy.Instance);
    }

    [Fact]
    public void J20_TheDreamSceneWakesJamesToItsOwnMusic()
    {
        Reset();
        PlayerController james = James();
        AudioClip woods = Clip("woods", 60);
        SoundManager.PlayMusic(woods, 1, true, false);
        GameObject fade = Make("Fade");
        fade.Anim();
        GameObject dream = Make("Dream", null, false);
        dream.With<DreamSceneManager>(("FadeScreen", fade.GetComponent<Animator>()), ("BgSound", Clip("dream", 60)), ("stopBgSound", woods));
        dream.SetActive(true);
        Assert.True(fade.Is("FadeOutSlow"));
        Engine.Step();
        Assert.True(SoundManager.HasMusic("dream") && !SoundManager.HasMusic("woods"));
        Assert.False(james.canMove);
        Engine.Run(5);
        Assert.True(james.transform.GetChild(0).gameObject.Is("Stand_Up"));
        Engine.Run(5);
        Assert.True(james.canMove && james.grounded);
    }

    [Fact]
    public void J30_TheChapterEndsInBloodAndThanksThenBackToTheMenu()
    {
        Reset();
        Engine.BuildScenes.Add("Demo_Extended_Menu");
        PlayerController james = James();
        GameObject paintings = Make("Paintings"), balloon = Make("Balloon"), smiths = Make("TheSmiths", null, false);
        GameObject blood = Make("Blood", null, false), thanks = Make("Thanks", null, false);
        paintings.Anim(("Cry", 2));
        thanks.Anim();
        thanks.AddComponent<ThanksScreenObj>();
        EndChapter1Scenario end = Make("End").With<EndChapter1Scenario>(("paintings", paintings.GetComponent<Animator>()), ("screamSfx", Clip("scream")),
            ("balloon", balloon), ("theSmithesText", smiths), ("thankYouScreen", thanks), ("bloodOnScreen", blood));
        end.End();
        Assert.False(james.canMove || balloon.activeSelf);
        Engine.Run(1);
        Assert.True(paintings.Is("Cry") && blood.activeSelf && Playing("scream"));
        Engine.Run(5.1f);
        Assert.True(smiths.activeSelf);
        Assert.False(thanks.activeSelf);
        Engine.Run(10);
        Assert.True(thanks.activeSelf);

        thanks.SetActive(false);
        Make("Trigger").With<ThankYouScreenTrigger>(("ThankYouScreenObj", thanks)).gameObject.Enter(james.gameObject);
        Assert.True(thanks.activeSelf);
        Time.timeScale = 0;
        thanks.GetComponent<ThanksScreenObj>().DeactivateScreen();
        Assert.True(thanks.Is("Hide"));
        Engine.Run(1);
        Assert.Equal("Demo_Extended_Menu", Loaded());
    }
}
