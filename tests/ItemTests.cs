using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;
using static Scene;

public class ItemTests
{
    [Fact]
    public void J8_ExaminingOpensTheWindowAndClosingRunsTheScenario()
    {
        // Every test starts from a fresh scene, because the inventory, dialogue and window
        // singletons carry state between tests.
        Reset();
        PlayerController james = James();
        Item photo = Scene.Item("Photo", Item.ItemType.Examine, "The Smiths, 1990.");
        photo.examineImage = Scene.Sprite();
        photo.ExamineSound = Clip("paper");
        // The object starts inactive, so seeing it active at the end proves that closing the
        // window ran the scenario trigger.
        GameObject after = Make("After", null, false);
        photo.gameObject.With<ScenarioTrigger>(("afterExaminationEnabled", true), ("afterExaminationObject", new[] { after }));

        // Sending OnMouseDown stands in for a click on the item.
        photo.gameObject.SendMessage("OnMouseDown");
        ExamineWindow window = ExamineWindow.instance;
        Assert.True(window.windowOn);
        Assert.Equal("The Smiths, 1990.", window.contentText.text);
        Assert.Equal("Click 'E' to exit", window.closeText.text);
        Assert.Equal(photo.examineImage, window.contentImage.sprite);
        Assert.True(window.gameObject.Is("Show"));
        Assert.True(Playing("paper"));
        Assert.False(james.canMove);
        // A press straight after opening leaves the window on. Interact starts the Hide animation
        // only after half a second has passed.
        Press("Interact");
        Assert.True(window.windowOn);
        Engine.Run(0.5f);
        Press("Interact");
        Assert.True(window.gameObject.Is("Hide"));
        // The window reports off, and James moves again, only once the Hide animation has run out.
        Engine.Run(0.5f);
        Assert.False(window.windowOn);
        Assert.True(james.canMove);
        Assert.True(after.activeSelf);
    }

    [Fact]
    public void J8_PowerUpIsPickedThenUsedFromTheInventory()
    {
        Reset();
        PlayerController james = James();
        Item pills = Scene.Item("Pills", Item.ItemType.PowerUp, "Painkillers.");
        pills.PowerUpUseText = "Better.";
        pills.PowerUpUseSound = Clip("swallow");
        int picked = 0;
        pills.PickPowerUpMethod.AddListener(() => picked++);
        pills.UsePowerUpMethod.AddListener(james.HealJames);
        // The heal effect sits inactive under James. James is damaged first, so isLimping turning
        // false later shows the use listener ran.
        Make("James_Heal_Effect", james.transform, false);
        james.DamageJames();
        Item key = Scene.Item("Key", Item.ItemType.Usable, "A key.");

        // Items take slots in pick order: pills go to slot 0 and the key to slot 1. A slotted item
        // is scaled to half and drawn at sorting order 2.
        pills.gameObject.SendMessage("OnMouseDown");
        key.gameObject.SendMessage("OnMouseDown");
        Assert.Equal(1, picked);
        Assert.Equal(Inventory.instance.slots[0].transform, pills.transform.parent);
        Assert.Equal(Inventory.instance.slots[1].transform, key.transform.parent);
        Assert.Equal(new Vector3(.5f, .5f, .5f), key.transform.localScale);
        Assert.Equal(2, key.GetComponent<SpriteRenderer>().sortingOrder);

        // Picking up an item shows dialogue, and the inventory will not open while dialogue is up,
        // so the text is left to finish.
        Engine.Run(6);
        Inventory.instance.InventoryMobileButton();
        Engine.Step();
        // A moves focus left onto slot 0, which holds the pills. Interact then uses the focused
        // item.
        Press(KeyCode.A);
        PlaceSlots();
        Press("Interact");
        // A used power-up is destroyed, so the Unity null check fails.
        Assert.False(pills);
        Assert.False(Inventory.instance.inventoryOn);
        Assert.False(james.isLimping);
        Assert.True(Playing("swallow"));
        Engine.Run(0.5f);
        // Finished dialogue text ends with an added space.
        Assert.Equal("Better. ", Dialogue.instance.text.text);
    }

    [Fact]
    public void J9_TheInventoryOpensOnlyWhenFreeAndScrollsRound()
    {
        Reset();
        PlayerController james = James();
        Sprite plain = Scene.Sprite(), selected = Scene.Sprite();
        foreach (GameObject s in Inventory.instance.slots)
        {
            s.GetComponent<InventorySlot>().defaultSlot = plain;
            s.GetComponent<InventorySlot>().selectedSlot = selected;
        }
        // Open dialogue blocks the inventory.
        Dialogue.instance.ShowText("Wait", DialougeType.None);
        Inventory.instance.InventoryMobileButton();
        Assert.False(Inventory.instance.inventoryOn);
        Engine.Run(6);
        // CanEnableInventory blocks the inventory on its own too, even with no dialogue.
        Inventory.instance.CanEnableInventory = false;
        Inventory.instance.InventoryMobileButton();
        Assert.False(Inventory.instance.inventoryOn);
        Inventory.instance.CanEnableInventory = true;
        Inventory.instance.InventoryMobileButton();
        Assert.True(Inventory.instance.inventoryOn);
        Assert.False(james.canMove);
        List<GameObject> slots = Inventory.instance.slots;
        // On opening, the middle slot holds the selected sprite.
        Assert.True(slots[0].Is("Left") && slots[1].Is("Middle") && slots[2].Is("Right"));
        Assert.Equal(selected, slots[1].GetComponent<SpriteRenderer>().sprite);

        Press(KeyCode.A);
        Assert.True(slots[0].Is("FocusLeft") && slots[1].Is("MoveRight") && slots[2].Is("HideRight"));
        // A second scroll during the move animation changes nothing; slot 2 stays on HideRight.
        Press("LeftScroll");
        Assert.True(slots[2].Is("HideRight"));
        Engine.Run(0.2f);
        Assert.Equal(selected, slots[0].GetComponent<SpriteRenderer>().sprite);
        // With three slots the view wraps: the slot hidden on the right comes back in from the
        // left.
        Inventory.instance.ScrollInventoryRight();
        Assert.True(slots[2].Is("ShowLeft") && slots[0].Is("MoveRight") && slots[1].Is("HideRight"));
        Engine.Run(0.2f);
        // The RightScroll key reverses the previous move, so slot 0 refocuses from the right and
        // slot 1 shows again.
        Press("RightScroll");
        Assert.True(slots[2].Is("HideLeft") && slots[0].Is("FocusRight") && slots[1].Is("ShowRight"));

        Inventory.instance.TriggerInventory();
        Assert.False(Inventory.instance.inventoryObject.activeSelf);
        Assert.True(james.canMove);
    }

    /// <summary>
    /// Builds an inactive door with its next door 30 units to the right. The door is locked exactly
    /// when a key is given.
    /// </summary>
    static DoorScript Door(string name, float x, GameObject key, string locked = "Locked.", string before = "")
    {
        GameObject go = Make(name, null, false);
        go.transform.position = new Vector3(x, 0, 0);
        GameObject next = Make("Next of " + name);
        next.transform.position = new Vector3(x + 30, 0, 0);
        DoorScript door = go.With<DoorScript>(("nextDoor", next.transform), ("locked", key != null), ("unlockItem", key),
            ("lockedText", locked), ("lockedSound", Clip("rattle")), ("beforeOpenText", before));
        return door;
    }

    [Fact]
    public void J10_ALockedDoorOpensWithItsKeyAndTakesJamesToTheNextDoor()
    {
        Reset();
        PlayerController james = James();
        Item key = Scene.Item("Key", Item.ItemType.Usable), spoon = Scene.Item("Spoon", Item.ItemType.Usable);
        DoorScript door = Door("Basement Door Left", 10, key.gameObject);
        door.gameObject.SetActive(true);
        key.PickUpItem();
        spoon.PickUpItem();
        james.transform.position = new Vector3(10, 0, 0);

        // James is not in the door's trigger yet, so the click shows nothing.
        door.gameObject.SendMessage("OnMouseDown");
        Assert.False(Dialogue.instance.dialogueObject.activeSelf);
        // Both callbacks are sent so the door and James each register the contact.
        door.gameObject.Enter(james.gameObject);
        james.gameObject.Enter(door.gameObject, "OnTriggerStay2D");
        door.gameObject.SendMessage("OnMouseDown");
        Assert.True(Playing("rattle"));
        Engine.Run(0.5f);
        Assert.Equal("Locked. ", Dialogue.instance.text.text);

        Engine.Run(6);
        Inventory.instance.InventoryMobileButton();
        PlaceSlots();
        // The wrong item only says "Not useful" and leaves the door locked.
        spoon.UseItem();
        Engine.Run(0.5f);
        Assert.Equal("Not useful ", Dialogue.instance.text.text);
        Assert.True(door.locked);
        Engine.Run(6);
        Inventory.instance.InventoryMobileButton();
        // The key was picked first, so it is in slot 0, and A focuses it.
        Press(KeyCode.A);
        PlaceSlots();
        Press("Interact");
        Assert.False(door.locked);
        Engine.Run(0.5f);
        Assert.Equal("Door is unlocked ", Dialogue.instance.text.text);
        // The key is consumed on use.
        Assert.False(key);

        Engine.Run(6);
        door.gameObject.SendMessage("OnMouseDown");
        Assert.False(james.canMove);
        Assert.True(UnityEngine.Camera.main.transform.GetChild(0).gameObject.Is("Fade"));
        Engine.Run(0.6f);
        // The next door is at x = 40, and James lands at (42, 0.1).
        Assert.Equal(new Vector3(42, 0.1f, 0), james.transform.position);
        // On arrival the follow smoothness is 0 so the camera snaps; 0.02 s later it goes back to
        // 0.15 horizontal and 0.3 vertical.
        Assert.Equal(0f, ProCamera2D.Instance.HorizontalFollowSmoothness);
        Engine.Run(0.02f);
        Assert.Equal(0.15f, ProCamera2D.Instance.HorizontalFollowSmoothness);
        Assert.Equal(0.3f, ProCamera2D.Instance.VerticalFollowSmoothness);
        Engine.Run(0.5f);
        Assert.True(james.canMove);
    }

    [Fact]
    public void J10_ABeforeOpenTextOpensTheDoorWhenItEndsAndSwapsThePostProcessing()
    {
        Reset();
        PlayerController james = James();
        GameObject cam = UnityEngine.Camera.main.gameObject;
        PostProcessingProfile[] profiles = { ScriptableObject.CreateInstance<PostProcessingProfile>(), ScriptableObject.CreateInstance<PostProcessingProfile>() };
        cam.AddComponent<PostProcessingBehaviour>();
        cam.AddComponent<SwapPostProcessProfile>().Profiles = profiles;
        // Passing no key leaves the door unlocked. The only text is the one shown before opening.
        DoorScript door = Door("Hallway Door Right", 0, null, "", "It smells of blood.");
        door.TriggerPostProccesing = true;
        door.gameObject.With<PostProcessTrigger>(("Profile", PostProcessTrigger.ProfileName.HALLWAY));
        door.gameObject.SetActive(true);
        // One frame lets the new components start before James enters.
        Engine.Step();
        door.gameObject.Enter(james.gameObject);

        door.gameObject.SendMessage("OnMouseDown");
        Assert.False(james.canMove);
        // Seven seconds cover the text and the transit. Here the next door is at 30 and James
        // lands at 28.
        Engine.Run(7);
        Assert.Equal(new Vector3(28, 0.1f, 0), james.transform.position);
        // The HALLWAY trigger selects the second profile.
        Assert.Equal(profiles[1], cam.GetComponent<PostProcessingBehaviour>().profile);

        Engine.Run(1);
        door.gameObject.Enter(james.gameObject);
        // A second click shows no text and freezes James straight away, so the before-open text
        // plays only once.
        door.gameObject.SendMessage("OnMouseDown");
        Assert.False(Dialogue.instance.dialogueObject.activeSelf);
        Assert.False(james.canMove);
    }

    [Fact]
    public void J11_TheRightItemMakesTheObjectPlayItsAnimationsAndToggles()
    {
        Reset();
        PlayerController james = James();
        Item crowbar = Scene.Item("Crowbar", Item.ItemType.Usable);
        crowbar.PickUpItem();
        GameObject planks = Make("Planks"), hole = Make("Hole", null, false);
        // The Break clip lasts 1 s. It starts 0.5 s after use, so it is playing at 0.6 s and has
        // ended by 1.6 s.
        Animator plankAnim = planks.Anim(("Break", 1));
        Rigidbody2D rb = planks.AddComponent<Rigidbody2D>();
        rb.bodyType = RigidbodyType2D.Static;
        GameObject board = Make("Boarded window", null, false);
        ItemInteraction interaction = board.With<ItemInteraction>(("itemToInteract", crowbar.gameObject), ("important", true), ("animationTrigger", true),
            ("animations", new List<ItemInteraction.AnimatorTrigger> { new ItemInteraction.AnimatorTrigger { animator = plankAnim, startTime = 0.5f, animationName = "Break" } }),
            ("objectTrigger", true), ("objects", new List<GameObject> { hole }), ("physicsTrigger", true), ("physicsObjs", new List<Rigidbody2D> { rb }),
            ("SfxTrigger", true), ("SfxSound", Clip("crack", 0.05f)));
        board.SetActive(true);
        james.triggeredObject = board;
        Item wrong = Scene.Item("Spoon", Item.ItemType.Usable);
        wrong.PickUpItem();

        Inventory.instance.InventoryMobileButton();
        // The wrong item is neither consumed nor does it close the inventory.
        wrong.UseItem();
        Assert.True(wrong);
        Assert.True(Inventory.instance.inventoryOn);
        crowbar.UseItem();
        Assert.False(Inventory.instance.inventoryOn);
        Assert.False(james.canMove);
        Engine.Run(0.6f);
        Assert.True(plankAnim.Is("Break"));
        // The hole is toggled only after the animations, at the same moment James is freed and the
        // body turns dynamic.
        Assert.False(hole.activeSelf);
        Engine.Run(1);
        Assert.True(james.canMove && hole.activeSelf);
        Assert.Equal(RigidbodyType2D.Dynamic, rb.bodyType);
        Assert.False(board.GetComponent<DialogueObjectTrigger>().enabled);

        // Without the animation step the toggles and the sound happen at once, and James is never
        // frozen.
        interaction.animationTrigger = false;
        hole.SetActive(false);
        interaction.InteractItem();
        Assert.True(hole.activeSelf && james.canMove);
        Assert.True(Playing("crack"));
    }
}
