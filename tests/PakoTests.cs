/*
 * Tests PakoAI patrol, detection, kill and manual movement, the chase with camera retargeting and
 * its lake ending, and the chasing Pako's catch. It also covers the falling seagulls with
 * MrsSmith's start, and the fleeing mouse. Pako builds an inactive root holding the AI, a pakoOBJ
 * child placed at x, an animated Sprite under that, and free waypoints on the x axis. The tests
 * advance time with Engine.Run and check sprite animator states, facing through localScale.x,
 * positions, and the reloads recorded in DontDestroy.Scenario.
 */
using System.Collections.Generic;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scene;

public class PakoTests
{
    // A Pako as its prefab holds it: the AI on the root, the moving object with its animated sprite below.
    static PakoAI Pako(string name, float x, params float[] points)
    {
        GameObject root = Make(name + " AI", null, false);
        GameObject obj = Make(name, root.transform);
        obj.transform.position = new Vector3(x, 0, 0);
        Make("Sprite", obj.transform).Anim();
        // Each value in points becomes a root-level Point at (p, 0, 0), and the AI gets them in
        // the given order.
        List<Transform> waypoints = points.Select(p => { GameObject w = Make("Point"); w.transform.position = new Vector3(p, 0, 0); return w.transform; }).ToList();
        // detectLayers holds only layer 9, which is why James is moved onto layer 9 before
        // detection is tested.
        return root.With<PakoAI>(("pakoOBJ", obj.transform), ("points", waypoints), ("detectLayers", (LayerMask)(1 << 9)));
    }

    /// <summary>
    /// The animated sprite is pakoOBJ's first child, where Pako placed it.
    /// </summary>
    static GameObject Sprite(PakoAI pako) { return pako.pakoOBJ.GetChild(0).gameObject; }

    [Fact]
    public void J21_PakoPatrolsSpotsJamesRunsHimDownAndTheWoodsReload()
    {
        Reset();
        Engine.BuildScenes.Add("Woods");
        // Woods is loaded first, so the reload after the kill can be checked through Scenario.
        SceneManager.LoadScene("Woods");
        Make("DontDestroy").AddComponent<DontDestroy>();
        GameObject fade = Make("DefaultFadeScreen");
        fade.Anim();
        PlayerController james = James(-30);
        james.gameObject.layer = 9;
        // Pako starts at 0 with waypoints at 2 and −6. James, at −30, is far enough away that the
        // patrol runs undisturbed.
        PakoAI pako = Pako("Pako", 0, 2, -6);
        pako.gameObject.SetActive(true);
        Engine.Run(0.5f);
        // Heading for 2, it walks with localScale.x −1. At the waypoint it idles, then turns to
        // scale 1 and moves back below 2 toward −6.
        Assert.True(Sprite(pako).Is("Walk"));
        Assert.Equal(-1f, Sprite(pako).transform.localScale.x);
        Engine.Run(1);
        Assert.True(Sprite(pako).Is("Idle"));
        Engine.Run(2.2f);
        Assert.Equal(1f, Sprite(pako).transform.localScale.x);
        Assert.True(pako.pakoOBJ.position.x < 2);

        // Six units to Pako's left is inside detection: it runs within 0.04 s. Two seconds later
        // it plays Kill, with James's controller and sprite disabled.
        james.transform.position = new Vector3(pako.pakoOBJ.position.x - 6, 0, 0);
        Engine.Run(0.04f);
        Assert.True(Sprite(pako).Is("Run"));
        Engine.Run(2);
        Assert.True(Sprite(pako).Is("Kill"));
        Assert.False(james.enabled || james.transform.GetChild(0).gameObject.activeSelf);
        // The fade plays FadeInFast three seconds after the kill. Two seconds later Woods has
        // reloaded, so Assert.False(pako) sees the destroyed object through Unity's bool
        // conversion.
        Engine.Run(3);
        Assert.True(fade.Is("FadeInFast"));
        Engine.Run(2);
        Assert.Equal("Woods", DontDestroy.Instance.Scenario);
        Assert.False(pako);
    }

    [Fact]
    public void J21_ManualMoveWalksPakoLeftTillActivated()
    {
        Reset();
        PakoAI pako = Pako("Pako", 0, 0);
        pako.gameObject.SetActive(true);
        // Q walks Pako left at about 2 units per second; after Activate(false) it stays where it
        // is, to one decimal.
        Press(KeyCode.Q);
        Engine.Run(1);
        Assert.Equal(-2f, pako.pakoOBJ.position.x, 1);
        pako.Activate(false);
        Engine.Run(1);
        Assert.Equal(-2f, pako.pakoOBJ.position.x, 1);
    }

    [Fact]
    public void J22_TheChaseTurnsTheCameraOnPakoThenEndsInTheLake()
    {
        Reset();
        PlayerController james = James();
        // The camera follows James at first, so the test can watch the scenario move the target to
        // Pako and back.
        ProCamera2D.Instance.AddCameraTarget(james.transform);
        GameObject wandering = Make("Pako wandering"), invis = Make("Invisible", null, false), invisTrigger = Make("Invisible trigger", null, false);
        PakoAI chasingAI = Pako("Pako", -20, -20), lakeAI = Pako("Pako lake", 0, 0);
        GameObject chasing = chasingAI.gameObject;
        chasing.Anim();
        // The chasing AI and its chase audio both start off; the scenario must turn them on.
        chasingAI.isActive = false;
        chasing.With<PakoChasingSolution>(("pakoOBJ", chasingAI.pakoOBJ.gameObject));
        AudioSource chase = chasing.AddComponent<AudioSource>();
        chase.enabled = false;
        PakoChasingScenario scenario = Make("Scenario").With<PakoChasingScenario>(("pakoWandering", wandering), ("pakoChasing", chasing), ("pakoLake", lakeAI.gameObject),
            ("invisCollider", invis), ("invisColliderTrigger", invisTrigger), ("PakoCutScene", Clip("cutscene")), ("PakoChase", chase));
        james.GetComponent<JamesSFXs>().JamesCaughtByPako = Clip("caught");

        // StartTheScenario hides the wandering Pako at once. Within 0.2 s it plays the cutscene,
        // freezes James and points the camera at the chasing Pako's moving object.
        scenario.StartTheScenario();
        Assert.False(wandering.activeSelf);
        Engine.Run(0.2f);
        Assert.True(Playing("cutscene"));
        Assert.False(james.canMove);
        Assert.Equal(chasing.transform.GetChild(0), ProCamera2D.Instance.CameraTargets[0].TargetTransform);
        // After a second the chase animator reaches Chase with the sprite walking. Two seconds
        // later the sprite runs, the audio is on, the camera is back on James, and he moves in
        // GodMode.
        Engine.Run(1);
        Assert.True(chasing.Is("Chase") && Sprite(chasingAI).Is("Walk"));
        Engine.Run(2);
        Assert.True(Sprite(chasingAI).Is("Run") && chase.enabled);
        Assert.Equal(james.transform, ProCamera2D.Instance.CameraTargets[0].TargetTransform);
        Assert.True(james.canMove && james.GodMode);

        // FallInLake plays Slip_On_Lake and the caught clip, puts the lake Pako's root at x −20,
        // and stops the chase audio and animator.
        scenario.FallInLake();
        Assert.True(james.transform.GetChild(0).gameObject.Is("Slip_On_Lake") && Playing("caught"));
        Assert.Equal(-20f, lakeAI.pakoOBJ.parent.position.x);
        Assert.False(chase.enabled || chasing.GetComponent<Animator>().enabled);
        // Two seconds later the chasing Pako gives way to the lake one, which falls in two seconds
        // after that. Six seconds on, James moves without running or GodMode, and both invisible
        // colliders are active.
        Engine.Run(2);
        Assert.False(chasing.activeSelf);
        Assert.True(lakeAI.gameObject.activeSelf);
        Engine.Run(2);
        Assert.True(Sprite(lakeAI).Is("Fall_In_Lake"));
        Engine.Run(6);
        Assert.True(james.canMove && invis.activeSelf && invisTrigger.activeSelf);
        Assert.False(james.canRun || james.GodMode);
    }

    [Fact]
    public void J22_TheChasingPakoCatchesJamesWithinTwoAndAHalf()
    {
        Reset();
        Engine.BuildScenes.Add("Lake");
        SceneManager.LoadScene("Lake");
        Make("DontDestroy").AddComponent<DontDestroy>();
        Make("DefaultFadeScreen").Anim();
        // At x 10 James is not caught. Moved to x 2.4, Caught becomes true on the next step and
        // the zombie's sprite plays Kill.
        PlayerController james = James(10);
        GameObject zombie = Make("Zombie");
        Make("Sprite", zombie.transform).Anim();
        GameObject chaser = Make("Chaser", null, false);
        chaser.Anim();
        PakoChasingSolution solution = chaser.With<PakoChasingSolution>(("pakoOBJ", zombie));
        chaser.SetActive(true);
        Engine.Step();
        Assert.False(solution.Caught);
        james.transform.position = new Vector3(2.4f, 0, 0);
        Engine.Step();
        Assert.True(solution.Caught);
        Assert.True(zombie.transform.GetChild(0).gameObject.Is("Kill"));
        // Five seconds after the catch, Scenario shows the Lake scene was reloaded.
        Engine.Run(5);
        Assert.Equal("Lake", DontDestroy.Instance.Scenario);
    }

    [Fact]
    public void J23_CrowsFallTillStoppedThenMrsSmithWakes()
    {
        Reset();
        PlayerController james = James();
        // Two sprites for the falling and dead looks; each SeagullFalling switches its
        // SpriteRenderer between them.
        Sprite falling = Scene.Sprite(), dead = Scene.Sprite();
        GameObject[] seagulls = Enumerable.Range(0, 3).Select(i => Make("Seagull" + i, null, false)).ToArray();
        foreach (GameObject s in seagulls)
        {
            GameObject bird = Make("Bird", s.transform);
            bird.Anim();
            bird.AddComponent<SpriteRenderer>();
            bird.With<SeagullFalling>(("fallingSprite", falling), ("deadSprite", dead));
        }
        SeagullFallingManager manager = Make("Seagulls").With<SeagullFallingManager>(("seagulls", seagulls));
        PakoAI mrsSmithAI = Pako("MrsSmith", 50, 50);
        mrsSmithAI.enabled = false;
        GameObject mrsSmithTrigger = Make("MrsSmithTrigger", null, false);
        LakeScenario lake = Make("Lake").With<LakeScenario>(("mrsSmith", mrsSmithAI.gameObject), ("mrsSmithTrigger", mrsSmithTrigger), ("seagullManager", manager));

        // StartCrowFalling activates all three seagulls at once. By 3.1 s every bird is in Fall
        // with the falling sprite, and James covers his ears and may only walk.
        lake.StartCrowFalling();
        Assert.True(seagulls.All(s => s.activeSelf));
        Engine.Run(3.1f);
        SeagullFalling first = seagulls[0].GetComponentInChildren<SeagullFalling>();
        Assert.True(seagulls.All(s => s.GetComponentInChildren<SeagullFalling>().gameObject.Is("Fall")));
        Assert.Equal(falling, first.GetComponent<SpriteRenderer>().sprite);
        Assert.True(james.transform.GetChild(0).gameObject.Is("James_CoverEars") && james.onlyWalk);
        // SendMessage reaches HitDelay by name, and that bird switches to the dead sprite.
        first.gameObject.SendMessage("HitDelay");
        Assert.Equal(dead, first.GetComponent<SpriteRenderer>().sprite);

        // Stopping leaves hit birds dead. After 5.1 s James is back to James_NoFlashlight without
        // the walk limit, and the MrsSmith trigger is active.
        lake.StopCrowFalling();
        Engine.Run(5.1f);
        Assert.Equal(dead, first.GetComponent<SpriteRenderer>().sprite);
        Assert.True(james.transform.GetChild(0).gameObject.Is("James_NoFlashlight") && mrsSmithTrigger.activeSelf);
        Assert.False(james.onlyWalk);

        // MrsSmitStart shows MrsSmith and holds James; after two seconds the AI is enabled and
        // James can move.
        lake.MrsSmitStart();
        Assert.True(mrsSmithAI.gameObject.activeSelf);
        Assert.False(james.canMove);
        Engine.Run(2);
        Assert.True(mrsSmithAI.enabled && james.canMove);

        // After the seagulls are switched off, Q reactivates every one of them.
        foreach (GameObject s in seagulls) s.SetActive(false);
        Press(KeyCode.Q);
        Assert.True(seagulls.All(s => s.activeSelf));
    }

    [Fact]
    public void J24_TheMouseRunsFromJamesTurnsAtDoorsHidesAndIsGoneAtLast()
    {
        Reset();
        // Layer 10 is named SideDoors so the door below sits on that named layer.
        Engine.Layers[10] = "SideDoors";
        PlayerController james = James();
        GameObject mouse = Make("Mouse", null, false);
        mouse.transform.position = new Vector3(-3, 0, 0);
        mouse.AddComponent<SpriteRenderer>();
        Mouse_AI ai = mouse.With<Mouse_AI>(("UnhideCounter", 2));
        mouse.SetActive(true);
        // Half a second in, the mouse has fled left of −3.5 with flipX set.
        Engine.Run(0.5f);
        Assert.True(mouse.transform.position.x < -3.5f);
        Assert.True(mouse.GetComponent<SpriteRenderer>().flipX);

        GameObject door = Make("SideDoor");
        door.layer = 10;
        // A side door 1.2 units ahead on its path turns it around, so x grows between the two 0.1
        // s samples.
        door.transform.position = new Vector3(mouse.transform.position.x - 1.2f, 0, 0);
        door.AddComponent<BoxCollider2D>();
        Engine.Run(0.1f);
        float x = mouse.transform.position.x;
        Engine.Run(0.1f);
        Assert.True(mouse.transform.position.x > x);

        GameObject hole = Make("MouseHole");
        hole.tag = "MouseHole";
        GameObject eyes = Make("Eyes", hole.transform, false);
        // Entering a MouseHole hides the mouse sprite and shows the hole's eyes. They stay while
        // James is near and go off once he is at x 30, and the mouse shows again 0.2 s later.
        mouse.Enter(hole);
        Assert.True(eyes.activeSelf);
        Assert.False(mouse.GetComponent<SpriteRenderer>().enabled);
        Engine.Run(1);
        Assert.True(eyes.activeSelf);
        james.transform.position = new Vector3(30, 0, 0);
        Engine.Step();
        Assert.False(eyes.activeSelf);
        Engine.Run(0.2f);
        Assert.True(mouse.GetComponent<SpriteRenderer>().enabled);

        // By the second entry UnhideCounter is 0, and the mouse is destroyed within 0.6 s.
        mouse.Enter(hole);
        Assert.Equal(0, ai.UnhideCounter);
        Engine.Run(0.6f);
        Assert.False(mouse);
    }
}
