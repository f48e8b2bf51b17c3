/*
 * Covers the remaining systems, one test per area: localisation and Ellen's rising words, saving
 * and loading, camera follow and the ProCamera2D helpers, a timeline camera-target track, the
 * portal, moon and parallax, the sound triggers, the cassette scroller, the editor tools and the
 * small ambience scripts. Each test starts with Reset and builds only the objects it needs. Time
 * moves forward through Engine.Step and Engine.Run, and input comes from Press or from keys held
 * with Input.SetKey. Static events and SoundManager settings are changed inside a test, so they
 * are unsubscribed or restored before it ends.
 */
using System.Collections.Generic;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using EazyTools.SoundManager;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.Timeline;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class WorldTests
{
    [Fact]
    public void J25_TextsFollowTheLanguageAndEllensWordsRiseAndFade()
    {
        Reset();
        // English is set before the controller exists, so its first pass writes the English texts.
        LanguageScript.ChangeLanguage(Language.english);
        PlayerController james = James();
        Text ui = Make("Title").AddComponent<Text>();
        TextMeshPro mesh = Make("Sign").AddComponent<TextMeshPro>();
        LocalizationController loc = Make("Loc").AddComponent<LocalizationController>();
        loc.items = new List<LocalizationController.LocItem> {
            new LocalizationController.LocItem { obj = ui.gameObject, ENGLISH = "Hello", DUTCH = "Hallo" },
            new LocalizationController.LocItem { obj = null, ENGLISH = "Gone" },
            new LocalizationController.LocItem { obj = mesh.gameObject, ENGLISH = "Exit", DUTCH = "Uitgang" } };
        int changed = 0;
        // Counts the languageChanged events, and it is removed right after the change because the
        // event is static.
        LanguageScript.LanguageDelegate count = () => changed++;
        LanguageScript.languageChanged += count;
        Engine.Step();
        Assert.Equal(("Hello", "Exit"), (ui.text, mesh.text));
        LanguageScript.ChangeLanguage(Language.dutch);
        LanguageScript.languageChanged -= count;
        // The single change raises the event once, and three languages are reported.
        Assert.Equal(("Hallo", "Uitgang", 1, 3), (ui.text, mesh.text, changed, LanguageScript.NumberOfLanguages()));
        Assert.Equal("dutch", PlayerPrefs.GetString("language"));

        GameObject words = Make("Words", null, false);
        TextMesh text = words.AddComponent<TextMesh>();
        // Only a Dutch list is given, and the language is Dutch at this point. The words start at
        // y -1 and fully transparent.
        Animate_Text animate = words.With<Animate_Text>(("textsDU", new List<string> { "Help me" }));
        words.SetActive(true);
        GameObject ellen = Make("Ellen", null, false);
        EllenText trigger = ellen.With<EllenText>(("EllenTexttoDisplay", words), ("TextFadeDelay", 5f), ("VoiceOver", Clip("ellen")));
        ellen.SetActive(true);
        Engine.Step();
        Assert.Equal(("Help me", -1f, 0f), (text.text, words.transform.localPosition.y, text.color.a));
        // The first entry plays the voice and starts the fade-in. By 4.9 s the words have risen to
        // y 8 and are nearly opaque.
        ellen.Enter(james.gameObject);
        Assert.True(Playing("ellen") && animate.CanFadeIn);
        Engine.Run(4.9f);
        Assert.Equal(8f, words.transform.localPosition.y);
        Assert.True(text.color.a > 0.9f);
        // A second entry while the words show starts the fade-out, and the trigger is locked while
        // it runs.
        ellen.Enter(james.gameObject);
        Engine.Run(2);
        Assert.True(animate.CanFadeOut && text.color.a < 0.5f);
        Assert.False(trigger.CanTrigger);
        // After 4.1 s more the words stop at y 11, stop rising, and the trigger can fire again.
        Engine.Run(4.1f);
        Assert.Equal(11f, words.transform.localPosition.y);
        Assert.True(trigger.CanTrigger);
        Assert.False(animate.GoUp);
    }

    [Fact]
    public void J26_SavingKeepsJamesPlaceAndWhatWasShownAcrossLoads()
    {
        Reset();
        // House is registered so that SceneManager.LoadScene can find it at the end.
        Engine.BuildScenes.Add("House");
        GameObject james = Make("James"), door = Make("Door"), ghost = Make("Ghost", null, false);
        james.tag = "Player";
        GameDataController data = Make("Data").AddComponent<GameDataController>();
        Make("Test").With<HideShowTest>(("hide", door), ("show", ghost));
        Engine.Step();
        // HideShowTest hides the door and shows the ghost on A, and saved data is then expected to
        // be available.
        Press(KeyCode.A);
        Assert.True(ghost.activeSelf && !door.activeSelf && data.gameData.available);
        james.transform.position = new Vector3(4, 1, 0);
        // S saves while James stands at (4, 1, 0), then the scene is changed away from that state.
        Press(KeyCode.S);
        james.transform.position = Vector3.zero;
        door.SetActive(true);
        ghost.SetActive(false);
        GameObject late = Make("Late");
        // Late is added after the save with false, and it is expected to be inactive after Q and
        // L.
        data.AddObject(late, false);
        Press(KeyCode.Q);
        Press(KeyCode.L);
        Assert.Equal(new Vector3(4, 1, 0), james.transform.position);
        Assert.True(ghost.activeSelf && !door.activeSelf && !late.activeSelf);
        GameObject later = Make("Later");
        // Later is added after those presses, and it stays active through the next L.
        data.AddObject(later, false);
        Press(KeyCode.L);
        Assert.True(later.activeSelf);
        // After the scene load the first controller still exists, and a second controller does not
        // replace the instance.
        SceneManager.LoadScene("House");
        Assert.True(data);
        Make("Data").AddComponent<GameDataController>();
        Assert.Equal(data, GameDataController.instance);
    }

    [Fact]
    public void J27_TheCameraFollowsJamesWithinTheRoomAndFitsTargets()
    {
        Reset();
        // James stands at x 50, well past the bound's x range of -10 to 10.
        PlayerController james = James(50);
        GameObject cam = Camera.main.gameObject;
        Camera.main.orthographicSize = 6;
        Make("Rooms").AddComponent<RoomManager>();
        CameraFollow follow = cam.With<CameraFollow>(("follow", true), ("bounds", true), ("smoothFactor", 50f),
            ("camBounds", new List<CameraFollow.CameraBound> { new CameraFollow.CameraBound { min = new Vector3(-10, -5, -20), max = new Vector3(10, 5, 0) } }));
        Engine.Run(1);
        // With bounds on, the camera is expected at (8.2, 2.7, 0) after one second rather than at
        // James's x.
        Assert.Equal(new Vector3(8.2f, 2.7f, 0), cam.transform.position);
        follow.bounds = false;
        Engine.Step();
        // With bounds off, one step brings the camera onto James's x at a z of -10.
        Assert.Equal(new Vector3(50, 2, -10), cam.transform.position);
        // Copies the current camera position into bound 0's max.
        follow.SetMaxCamPosition(0);
        Assert.Equal(new Vector3(50, 2, -10), follow.camBounds[0].max);

        CameraController controller = cam.AddComponent<CameraController>();
        // Follow is disabled so it does not move the camera after the controller resets it.
        follow.enabled = false;
        // Room2 sits at the origin, so the reset puts the camera at (0, 0, -10).
        controller.ResetCamPos(Make("Room2").transform);
        Assert.Equal(new Vector3(0, 0, -10), cam.transform.position);
        Assert.Equal(1f, ProCamera2D.Instance.HorizontalFollowSmoothness);
        Engine.Run(0.2f);
        Assert.Equal(0.3f, ProCamera2D.Instance.VerticalFollowSmoothness);
        // T is held and never released, for this step and any later ones.
        Input.SetKey(KeyCode.T, true);
        Engine.Step();
        // A screen height of 12 world units is twice the orthographic size of 6 set above.
        Assert.Equal(12f, ProCamera2D.Instance.ScreenSizeInWorldCoordinates.y);

        // Zoom-to-fit starts disabled, and the modifier is expected to switch it on and off.
        cam.AddComponent<ProCamera2DZoomToFitTargets>().enabled = false;
        GameObject far = Make("Far");
        far.transform.position = new Vector3(0, 20, 0);
        CameraModifier modifier = Make("Modifier").AddComponent<CameraModifier>();
        ProCamera2D.Instance.AddCameraTarget(james.transform);
        modifier.AddZoomFit(far.transform);
        // Adding Far twice leaves two targets, James and Far, so the duplicate is not added again.
        modifier.AddZoomFit(far.transform);
        Assert.Equal(2, ProCamera2D.Instance.CameraTargets.Count);
        Engine.Step();
        Assert.Equal(14.0625f, Camera.main.orthographicSize);
        // Removing Far disables zoom-to-fit and leaves only James.
        modifier.RemoveZoomFit(far.transform);
        Assert.False(cam.GetComponent<ProCamera2DZoomToFitTargets>().enabled);
        Assert.Single(ProCamera2D.Instance.CameraTargets);
    }

    [Fact]
    public void J27_TheTimelineTrackAddsAndRemovesItsTargetAtEachClip()
    {
        Reset();
        MainCamera();
        Transform pako = Make("Pako").transform;
        PC2DAddOrRemoveCameraTargetTrack track = ScriptableObject.CreateInstance<PC2DAddOrRemoveCameraTargetTrack>();
        for (int i = 0; i < 2; i++)
        {
            TimelineClip clip = track.CreateClip<PC2DAddOrRemoveCameraTargetClip>();
            clip.start = i + 1;
            PC2DAddOrRemoveCameraTargetClip asset = (PC2DAddOrRemoveCameraTargetClip)clip.asset;
            asset.cameraTarget.defaultValue = pako;
            asset.template.action = (PC2DAddOrRemoveCameraTarget)i;
        }
        PlayableGraph graph = PlayableGraph.Create();
        Playable mixer = track.CreateTrackMixer(graph, null, 2);
        int input = 0;
        // Each clip's playable goes into the next mixer input, in clip order.
        foreach (TimelineClip clip in track.GetClips()) graph.Connect(((PlayableAsset)clip.asset).CreatePlayable(graph, null), 0, mixer, input++);
        graph.Play();
        Assert.Equal(new[] { "Add Camera Target", "Remove Camera Target" }, track.GetClips().Select(c => c.displayName));
        // Evaluate moves time by a delta, so the checks fall at 0.9 s, 1.1 s and 2.1 s: before the
        // first clip, inside it, and inside the second.
        graph.Evaluate(0.9f);
        Assert.Null(ProCamera2D.Instance.GetCameraTarget(pako));
        graph.Evaluate(0.2f);
        Assert.NotNull(ProCamera2D.Instance.GetCameraTarget(pako));
        graph.Evaluate(1);
        Assert.Null(ProCamera2D.Instance.GetCameraTarget(pako));
    }

    [Fact]
    public void J27_PortalColourMoonAndParallaxMoveWithJamesAndTheCamera()
    {
        Reset();
        PlayerController james = James(10);
        Camera.main.backgroundColor = Color.white;
        GameObject portal = Make("Portal", null, false);
        // The portal fades the background from white toward red, which has a green channel of 0,
        // over one second.
        portal.With<PortalTrigger>(("CameraBgColor", Color.red), ("TransitionTime", 1f));
        portal.SetActive(true);
        MoonFollow moon = Make("Moon").AddComponent<MoonFollow>();
        GameObject parallax = Make("Parallax", null, false);
        GameObject layer = Make("Layer", parallax.transform);
        parallax.AddComponent<ParallaxEffect>();
        parallax.SetActive(true);
        // The layer starts hidden, and it is expected to be shown once the parallax runs.
        Assert.False(layer.activeSelf);
        Make("Rooms").AddComponent<RoomManager>();
        Engine.Step();
        portal.Enter(james.gameObject);
        moon.StartFollowing();
        Engine.Run(3);
        Assert.True(layer.activeSelf);
        Assert.True(Camera.main.backgroundColor.g < 0.1f);
        // The moon is expected to follow James, who stands at x 10, past x 9.
        Assert.True(moon.transform.position.x > 9);
        // On exit the background is expected to fade back toward white.
        portal.Enter(james.gameObject, "OnTriggerExit2D");
        Engine.Run(3);
        Assert.True(Camera.main.backgroundColor.g > 0.9f);

        Camera.main.transform.position = new Vector3(0.2f, 0, 0);
        Engine.Step();
        // A camera x of 0.2 is expected to move the layer to -0.4, compared to three decimals.
        Assert.Equal(-0.4f, parallax.transform.position.x, 3);
    }

    [Fact]
    public void J28_J29_SoundsPlayAtTheirVolumesAndTheMusicSwapsWithThePostProcessing()
    {
        Reset();
        PlayerController james = James();
        // The WOODS profile is expected to select the fourth of these five profiles.
        PostProcessingProfile[] profiles = Enumerable.Range(0, 5).Select(i => ScriptableObject.CreateInstance<PostProcessingProfile>()).ToArray();
        Camera.main.gameObject.AddComponent<PostProcessingBehaviour>();
        Camera.main.gameObject.AddComponent<SwapPostProcessProfile>().Profiles = profiles;
        AudioClip basement = Clip("basement", 60);
        SoundManager.PlayMusic(basement, 1, true, false);
        // The trigger is meant to start the woods music and stop the basement music that is
        // already playing.
        PostProcessTrigger trigger = Make("Trigger").With<PostProcessTrigger>(("Profile", PostProcessTrigger.ProfileName.WOODS), ("BgSound", Clip("woods", 60)), ("stopBgSound", basement));
        Engine.Step();
        trigger.ChangePostProcessing();
        Engine.Run(0.2f);
        Assert.Equal(profiles[3], Camera.main.GetComponent<PostProcessingBehaviour>().profile);
        Assert.True(SoundManager.HasMusic("woods") && !SoundManager.HasMusic("basement"));

        // This is a static setting, so it is put back to 1 at the end of the test.
        SoundManager.globalSoundsVolume = 0.3f;
        AudioSource radio = Make("Radio").AddComponent<AudioSource>();
        radio.gameObject.AddComponent<ObjectSound>();
        GameObject vase = Make("Vase"), floor = Make("Floor");
        vase.With<PhysicsTrigger>(("triggerObject", floor), ("sound", Clip("smash")));
        Engine.Step();
        Assert.Equal(0.3f, radio.volume);
        // A hit from anything other than the floor plays nothing.
        vase.SendMessage("OnCollisionEnter2D", new Collision2D(james.gameObject));
        Assert.False(Playing("smash"));
        vase.SendMessage("OnCollisionEnter2D", new Collision2D(floor));
        // The hit from the floor plays smash at the global volume of 0.3.
        Assert.Contains(Resources.FindObjectsOfTypeAll(typeof(AudioSource)).Cast<AudioSource>(), s => s.isPlaying && s.clip.name == "smash" && s.volume == 0.3f);
        Engine.Run(1.1f);
        // The hit comes after the one-second smash clip has ended, and it plays nothing again.
        vase.SendMessage("OnCollisionEnter2D", new Collision2D(floor));
        Assert.False(Playing("smash"));

        james.gameObject.With<AxingSound>(("StompSfx", Clip("stomp"))).PlayStompSfx();
        james.GetComponent<JamesSFXs>().UseItemInventory = Clip("use");
        james.GetComponent<JamesSFXs>().PlayUseItemInventory();
        Assert.True(Playing("stomp") && Playing("use"));
        SoundManager.globalSoundsVolume = 1;
    }

    [Fact]
    public void J31_TheCassetesScrollWithinTheirLimitsAndPlayTheOneInFront()
    {
        Reset();
        GameObject main = Make("Main"), jamesAnim = Make("James");
        // Both animators start disabled. Return enables the main one at once and James's three
        // seconds later.
        main.Anim().enabled = false;
        jamesAnim.Anim().enabled = false;
        GameObject scroller = Make("Scroller");
        scroller.Anim();
        scroller.With<Cassete_Scroller>(("MainObjectAnim", main.GetComponent<Animator>()), ("JamesAnimator", jamesAnim.GetComponent<Animator>()));
        GameObject[] cassetes = new[] { "yellow", "red", "blue" }.Select(n => Make(n)).ToArray();
        // Each cassette gets a 60-second clip named after its colour.
        foreach (GameObject c in cassetes) { c.AddComponent<AudioSource>().clip = Clip(c.name, 60); c.AddComponent<SpriteRenderer>(); }
        GameObject[] titles = Enumerable.Range(0, 3).Select(i => Make("Title" + i, null, false)).ToArray();
        foreach (GameObject t in titles) t.Anim();
        GameObject player = Make("Player");
        player.With<MusicManager>(("Cassetes", cassetes), ("SongTitles", titles));
        CasseteHolder holder = player.AddComponent<CasseteHolder>();
        Engine.Step();

        player.Enter(cassetes[0]);
        // After two entries only the cassette entered last plays, shows its title and is drawn in
        // front with sorting order 1.
        player.Enter(cassetes[1]);
        Assert.True(cassetes[1].GetComponent<AudioSource>().isPlaying && titles[1].activeSelf && !titles[0].activeSelf);
        Assert.Equal(1, cassetes[1].GetComponent<SpriteRenderer>().sortingOrder);
        Assert.False(cassetes[0].GetComponent<AudioSource>().isPlaying);
        Press(KeyCode.UpArrow);
        Assert.True(scroller.Is("ScrollCasseteUp") && titles[1].Is("Fade_Out"));
        // At the up limit, Up then Down leaves the inverse scroll state.
        scroller.Enter(Make("UpLimit"));
        Press(KeyCode.UpArrow);
        Press(KeyCode.DownArrow);
        Assert.True(scroller.Is("ScrollCasseteUpInverse"));
        scroller.Enter(GameObject.Find("UpLimit"), "OnTriggerExit2D");
        // After the up limit is left and the down limit entered, pressing Down still leaves the
        // inverse state.
        scroller.Enter(Make("DownLimit"));
        Press(KeyCode.DownArrow);
        Assert.True(scroller.Is("ScrollCasseteUpInverse"));
        Press(KeyCode.Return);
        Assert.True(main.GetComponent<Animator>().enabled);
        Engine.Run(3);
        Assert.True(jamesAnim.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void J32_TheEditorToolsGroupSortAndTile()
    {
        Reset();
        AutoLayerSorter sorter = Make("Room").AddComponent<AutoLayerSorter>();
        sorter.groupingOBJ = true;
        Engine.Step();
        // With grouping on, one step creates the six group children in this order.
        Assert.Equal(new[] { "Ceiling", "Wall", "ByTheWall", "Foreground", "Objects", "Parallax" }, Enumerable.Range(0, 6).Select(i => sorter.transform.GetChild(i).name));
        SpriteRenderer painting = Make("Painting", sorter.transform.Find("Wall")).AddComponent<SpriteRenderer>();
        ParticleSystemRenderer dust = Make("Dust", painting.transform).AddComponent<ParticleSystemRenderer>();
        SpriteRenderer tree = Make("Tree", sorter.transform.Find("Parallax")).AddComponent<SpriteRenderer>();
        SpriteRenderer chair = Make("Chair", sorter.transform.Find("Objects")).AddComponent<SpriteRenderer>();
        chair.sortingOrder = 2;
        sorter.sortLayers = true;
        Engine.Step();
        // The painting on the Wall group gets -4 and its dust child gets the same value. The tree
        // in the Parallax group gets 7, and the chair keeps its 2.
        Assert.Equal((-4, -4, 7, 2), (painting.sortingOrder, dust.sortingOrder, tree.sortingOrder, chair.sortingOrder));

        BackgroundCreator creator = Make("Backgrounds").AddComponent<BackgroundCreator>();
        // 300 pixels at 100 pixels per unit make each background three units wide.
        creator.background = UnityEngine.Sprite.Create(new Texture2D(300, 100), new Rect(0, 0, 300, 100), Vector2.zero, 100);
        creator.background.name = "wall";
        creator.numOfBackrounds = 3;
        creator.create = true;
        Engine.Step();
        Assert.Equal(new[] { "wall 0", "wall 1", "wall 2" }, Enumerable.Range(0, 3).Select(i => creator.transform.GetChild(i).name));
        // The third copy sits two widths along: 2 * 3 = 6.
        Assert.Equal(new Vector3(6, 0, 0), creator.transform.GetChild(2).localPosition);
        Assert.Equal(creator.background, creator.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void J33_SmallAmbienceReactsToJames()
    {
        Reset();
        PlayerController james = James();
        GameObject roach = Make("Roach", null, false), roach2 = Make("Roach2", null, false);
        Make("Sprite", roach.transform).Anim();
        Make("Sprite", roach2.transform).Anim();
        roach.AddComponent<CockRoach_Crawling>();
        roach2.AddComponent<CockRoach_Crawling>();
        // The two roaches are activated on either side of setting onlyWalk, and the test expects
        // different crawl states for them. Both are gone after three seconds.
        roach.SetActive(true);
        james.onlyWalk = true;
        roach2.SetActive(true);
        Assert.True(roach.transform.GetChild(0).gameObject.Is("cockroach_crawl") && roach2.transform.GetChild(0).gameObject.Is("cockroach_crawl_002"));
        Engine.Run(3);
        Assert.False(roach.activeSelf || roach2.activeSelf);

        GameObject stairs = Make("Stairs");
        stairs.Anim();
        GameObject light = Make("Light", null, false);
        light.With<StarCaseLightScenario>(("StairCaseAnimator", stairs.GetComponent<Animator>()));
        light.SetActive(true);
        light.Enter(james.gameObject);
        Assert.True(stairs.Is("Staircase_Light_Effect_On"));
        light.Enter(james.gameObject, "OnTriggerExit2D");
        Assert.True(stairs.Is("Staircase_Light_Effect_Off"));

        int rooms = 0, clicks = 0;
        RoomManager.RoomAction room = () => rooms++;
        RoomManager.RoomChanged += room;
        // RoomChanged is expected to fire once when the room manager starts. It is static, so the
        // counter is removed right after.
        Make("Rooms").AddComponent<RoomManager>();
        Engine.Step();
        RoomManager.RoomChanged -= room;
        SpriteButton button = Make("Button").AddComponent<SpriteButton>();
        button.action.AddListener(() => clicks++);
        button.gameObject.SendMessage("OnMouseDown");
        GameObject shown = Make("Shown");
        ScenarioTrigger scenario = Make("Scenario").With<ScenarioTrigger>(("toggleObjectEnabled", true), ("toggleObject", new[] { shown }), ("methodEffect", true));
        scenario.method.AddListener(() => clicks++);
        // Toggling hides the shown object and calls method, which makes the second count.
        scenario.ToggleObject();
        Assert.Equal((1, 2, false), (rooms, clicks, shown.activeSelf));
    }
}
