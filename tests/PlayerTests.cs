/*
 * Drives the player controller with axes, keys, buttons and touches. PlayerTests covers walk and
 * run speeds limited by the floor, facing, tiring and limping. PlayerActionTests covers touch
 * movement, stamina, the flashlight, the paddle attack on Pako, stomping a zombie head and the
 * idle cigarette. James builds the player with its animated sprite as first child. The tests set
 * Input, step the engine, and check velocity, animator states and the flags that lock movement,
 * the flashlight and the inventory.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class PlayerTests
{
    [Fact]
    public void J1_WalksRunsWhereTheFloorAllowsTiresAndFaces()
    {
        Reset();
        PlayerController james = James();
        GameObject floor = Make("Floor");
        floor.tag = "Floor";
        // The floor forbids running at first and supplies two footstep clips.
        floor.With<FloorScript>(("footStepSounds", new System.Collections.Generic.List<AudioClip> { Clip("step1"), Clip("step2") }), ("canRun", false));
        GameObject sprite = james.transform.GetChild(0).gameObject;
        // The sprite enters the floor here, and enters again after canRun changes, before running
        // is expected.
        sprite.Enter(floor);

        Input.SetAxis("Horizontal", 1);
        Engine.Run(1);
        // Walking speed is 4, compared to three decimals.
        Assert.Equal(4f, james.rb.velocity.x, 3);
        Assert.True(james.transform.position.x > 3);
        sprite.GetComponent<GroundCheck>().PlayFootstepsSFX();
        // With this floor's two clips, this call is expected to play step2.
        Assert.True(Playing("step2"));

        // Shift on a no-run floor keeps the speed at 4; once the floor allows running it becomes
        // 10.
        Input.SetKey(KeyCode.LeftShift, true);
        Engine.Step();
        Assert.Equal(4f, james.rb.velocity.x, 3);
        floor.GetComponent<FloorScript>().canRun = true;
        sprite.Enter(floor);
        Engine.Step();
        Assert.Equal(10f, james.rb.velocity.x, 3);

        // Turning left sets localScale.x to −1 within 0.2 s. About eight more seconds of running
        // tires James, and he stays stopped until 10.1 s later.
        Input.SetAxis("Horizontal", -1);
        Engine.Run(0.2f);
        Assert.Equal(-1f, sprite.transform.localScale.x);
        Engine.Run(8);
        Assert.True(james.isTired);
        Assert.False(james.canMove);
        Assert.Equal(0f, james.rb.velocity.x);
        Engine.Run(10.1f);
        Assert.False(james.isTired);

        // A limping walk is 2 rather than 4.
        james.isLimping = true;
        james.canMove = true;
        Input.SetKey(KeyCode.LeftShift, false);
        Engine.Step();
        Assert.Equal(-2f, james.rb.velocity.x, 3);
    }
}

public class PlayerActionTests
{
    [Fact]
    public void J1_TouchAtTheRightFifthWalksTwoTapsRunAndLettingGoStops()
    {
        Reset();
        PlayerController james = James();
        // A touch at x 1800 walks right at 4. A double tap at x 100 runs left at −10, and clearing
        // all touches stops him.
        Input.SetTouches(new Touch { position = new Vector2(1800, 500), tapCount = 1 });
        Engine.Step();
        Assert.Equal(4f, james.rb.velocity.x, 3);
        Input.SetTouches(new Touch { position = new Vector2(100, 500), tapCount = 2 });
        Engine.Step();
        Assert.Equal(-10f, james.rb.velocity.x, 3);
        Input.SetTouches();
        Engine.Step();
        Assert.Equal(0f, james.rb.velocity.x);
        // With the axis and shift held, one running step must leave the stamina bar above 0.994.
        Input.SetTouches(new Touch { position = new Vector2(960, 500) });
        Input.SetAxis("Horizontal", 1);
        Input.SetKey(KeyCode.LeftShift, true);
        Engine.Step();
        Assert.True(StaminaScript.instance.staminaBar.fillAmount > 0.994f);
    }

    [Fact]
    public void J2_FlashlightTogglesWithFButtonBAndMobileButton()
    {
        Reset();
        PlayerController james = James();
        GameObject sprite = james.transform.GetChild(0).gameObject;
        james.GetComponent<JamesSFXs>().ToggleFlashLight = Clip("click");
        james.hasFlashlight = true;
        james.canEquipFlashlight = true;

        // F starts Flashlight_Equip and locks movement and the inventory; the light turns on, with
        // the click clip, only after a second.
        Press(KeyCode.F);
        Assert.True(sprite.Is("Flashlight_Equip"));
        Assert.False(james.canMove);
        Assert.False(Inventory.instance.CanEnableInventory);
        Assert.False(james.flashlightObject.activeSelf);
        Engine.Run(1);
        Assert.True(james.flashlightObject.activeSelf);
        Assert.True(james.flashlightEquiped && james.canMove && Inventory.instance.CanEnableInventory);
        Assert.True(Playing("click"));

        // The B button plays Flashlight_Remove and turns the light off at once.
        Press("B");
        Assert.True(sprite.Is("Flashlight_Remove"));
        Assert.False(james.flashlightObject.activeSelf);
        Engine.Run(1);
        Assert.False(james.flashlightEquiped);

        // With onlyWalk set, the mobile button leaves the sprite in Flashlight_Remove; once it is
        // cleared, the button equips the light.
        james.onlyWalk = true;
        james.EquipFlashLightMobile();
        Assert.True(sprite.Is("Flashlight_Remove"));
        james.onlyWalk = false;
        james.EquipFlashLightMobile();
        Engine.Run(1);
        Assert.True(james.flashlightEquiped);

        james.FlashLightFlicker();
        Assert.True(james.flashlightObject.Is("FlashlightFlicker"));
        // AxingSound can switch the light off two ways; DisableFlashLight also leaves
        // canEquipFlashlight true.
        AxingSound axing = james.gameObject.AddComponent<AxingSound>();
        axing.DisableFlashLight();
        Assert.False(james.flashlightObject.activeSelf || james.flashlightEquiped);
        Assert.True(james.canEquipFlashlight);
        james.flashlightObject.SetActive(true);
        james.flashlightEquiped = true;
        axing.DeactiveFlashLight();
        Assert.False(james.flashlightObject.activeSelf || james.flashlightEquiped);
    }

    [Fact]
    public void J3_PaddleHitsPakoTillItDies()
    {
        Reset();
        // Layer 8 is named AttackObject, and the body placed on it is what the paddle must hit.
        Engine.Layers[8] = "AttackObject";
        PlayerController james = James();
        GameObject pako = Make("Pako", null, false);
        GameObject pakoObj = Make("PakoObj", pako.transform);
        GameObject body = Make("Body", pakoObj.transform);
        body.transform.position = new Vector3(2.5f, 0, 0);
        body.layer = 8;
        body.Anim();
        body.AddComponent<BoxCollider2D>();
        Rigidbody2D rb = body.AddComponent<Rigidbody2D>();
        rb.bodyType = RigidbodyType2D.Static;
        // Pako starts inactive with 2 health and its body 2.5 units to the right of James.
        PakoAI ai = pako.With<PakoAI>(("pakoOBJ", pakoObj.transform), ("health", 2), ("isActive", false), ("points", new System.Collections.Generic.List<Transform> { pakoObj.transform }));
        pako.SetActive(true);
        GameObject paddle = Make("Paddle");
        // Picking up the paddle hides the paddle object.
        Make("Lake").With<LakeScenario>(("paddleObject", paddle)).PickUpPaddle();
        Assert.False(paddle.activeSelf);

        // Space swings and the paddle is out of hand during the attack. Within 0.8 s it is back,
        // and the body has played LoseHealth with health down to 1.
        Press(KeyCode.Space);
        Assert.True(james.transform.GetChild(0).gameObject.Is("James_Paddle_Attack"));
        Assert.False(james.hasPaddle);
        Engine.Run(0.8f);
        Assert.True(body.Is("LoseHealth"));
        Assert.Equal(1, Scene.Get<int>(ai, "health"));
        Assert.True(james.hasPaddle);

        // The body moves behind James and he faces left, so the mobile swing must hit on that
        // side. The second hit kills: Die, zero gravity, collider off and the AI inactive.
        body.transform.position = new Vector3(-2.5f, 0, 0);
        james.transform.GetChild(0).localScale = new Vector3(-1, 1, 1);
        james.SwingPaddleMobile();
        Engine.Run(0.8f);
        Assert.True(body.Is("Die"));
        Assert.Equal(0, Scene.Get<int>(ai, "health"));
        Assert.Equal(0f, rb.gravityScale);
        Assert.False(body.GetComponent<BoxCollider2D>().enabled || ai.isActive);
    }

    [Fact]
    public void J4_StompsBloodOntoTheScreenThenThanks()
    {
        Reset();
        PlayerController james = James();
        GameObject thanks = Make("ThankYou", null, false);
        Make("Level1Manager").With<Level1Manager>(("ThankYouScreen", thanks), ("chapter_title", Make("Title", null, false)));
        GameObject blood = Make("Blood_Screen");
        for (int i = 0; i < 3; i++) Make("Blood" + i, blood.transform, false);
        // Stomping a Crate leaves James free to move; only Zombie_Head starts the blood screen.
        james.triggeredObject = Make("Crate");
        Press(KeyCode.S);
        Assert.True(james.canMove);
        james.triggeredObject = Make("Zombie_Head");

        // The first stomp shows the first overlay and freezes James, but the immediate second
        // press adds none. After the 2 s gaps the fourth press shows the third overlay, and
        // ThankYou follows 3 s later.
        Press(KeyCode.S);
        Assert.True(blood.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(james.canMove);
        Press(KeyCode.S);
        Assert.False(blood.transform.GetChild(1).gameObject.activeSelf);
        Engine.Run(2);
        Press(KeyCode.S);
        Engine.Run(2);
        Press(KeyCode.S);
        Assert.True(blood.transform.GetChild(2).gameObject.activeSelf);
        Assert.False(thanks.activeSelf);
        Engine.Run(3);
        Assert.True(thanks.activeSelf);
    }

    [Fact]
    public void J5_IdleTouchInTheMiddleLightsACigaretteAfterPuttingTheFlashlightAway()
    {
        Reset();
        PlayerController james = James();
        GameObject sprite = james.transform.GetChild(0).gameObject;
        // The flashlight starts on, so the test can see idling put it away.
        james.flashlightObject.SetActive(true);
        james.flashlightEquiped = true;
        // A single tap at the screen centre leaves James not idle after 39 s. By 81.5 s the light
        // is off, he is idle with movement, flashlight and inventory locked, and he is lighting a
        // cigarette or smoking.
        Input.SetTouches(new Touch { position = new Vector2(960, 540), tapCount = 1 });
        Engine.Run(39);
        Assert.False(james.IsIdle);
        Engine.Run(42.5f);
        Assert.False(james.flashlightObject.activeSelf);
        Assert.True(james.IsIdle);
        Assert.False(james.canMove || james.canEquipFlashlight || Inventory.instance.CanEnableInventory);
        Assert.True(sprite.Is("James_Ligting_Cig") || sprite.Is("James_Smoking"));
        Engine.Run(12);
        Assert.True(sprite.Is("James_Smoking"));
        // A tap near the right edge ends the idle and frees James within a second.
        Input.SetTouches(new Touch { position = new Vector2(1900, 540), tapCount = 1 });
        Engine.Run(1);
        Assert.True(james.canMove && !james.IsIdle);
    }
}
