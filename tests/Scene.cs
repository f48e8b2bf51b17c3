/*
 * Builds the scene objects the tests need, with fields set as a loaded scene would set them. Most
 * objects are made inactive, given their components through With, which writes fields by
 * reflection, and then activated, so their components start with those fields in place. Get and
 * Set reach private fields anywhere up the class chain. Press, Enter and the Is and Playing checks
 * drive and read the engine. James() and MainCamera() set up the shared instances that most tests
 * need, so each test must call Reset before using them.
 */
using System;
using System.Linq;
using System.Reflection;
using Com.LuisPedroFonseca.ProCamera2D;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The host's part shared by the tests: builds scene objects as a scene load would.
public static class Scene
{
    /// <summary>
    /// Clears the engine, the saved preferences and the DontDestroy instance, so that no state from
    /// one test reaches the next.
    /// </summary>
    public static void Reset()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        DontDestroy.Instance = null;
    }

    /// <summary>
    /// Passing false creates the object inactive, so that the components added before
    /// SetActive(true) start with the fields already set.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        // Only a real parent is used, and null leaves the object at the root.
        if (parent) go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Adds T and writes each named field in turn. A name that no class in T's chain declares
    /// throws an ArgumentException from Field.
    /// </summary>
    public static T With<T>(this GameObject go, params (string field, object value)[] fields) where T : Component
    {
        T c = go.AddComponent<T>();
        foreach ((string f, object v) in fields) Set(c, f, v);
        return c;
    }

    public static void Set(object o, string field, object value) { Field(o.GetType(), field).SetValue(o, value); }
    public static T Get<T>(object o, string field) { return (T)Field(o.GetType(), field).GetValue(o); }
    /// <summary>
    /// Walks from the runtime type up through its base types. DeclaredOnly limits each lookup to
    /// that one class, so private fields of base classes are still found, and the first match, from
    /// the most derived class, wins.
    /// </summary>
    static FieldInfo Field(Type t, string name)
    {
        for (; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        throw new ArgumentException(name);
    }

    /// <summary>
    /// Creates a mono clip at 1000 Hz with seconds * 1000 samples, so Clip("footsteps", 2) lasts
    /// two seconds.
    /// </summary>
    public static AudioClip Clip(string name, float seconds = 1) { return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false); }
    /// <summary>
    /// A 100x100 texture at 100 pixels per unit gives a one-unit square with its pivot at the
    /// bottom-left corner.
    /// </summary>
    public static Sprite Sprite() { return UnityEngine.Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), Vector2.zero, 100); }
    public static Animator Anim(this GameObject go, params (string name, float length)[] clips)
    {
        // Reuses the object's Animator if GetComponent returns one. Otherwise it adds one, and the
        // new controller then replaces whatever clips it had.
        Animator a = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
        a.runtimeAnimatorController = new RuntimeAnimatorController(clips.Select(c => new AnimationClip(c.name, c.length)).ToArray());
        return a;
    }
    public static bool Is(this GameObject go, string state) { return Is(go.GetComponent<Animator>(), state); }
    public static bool Is(this Animator a, string state) { return a.GetCurrentAnimatorStateInfo(0).IsName(state); }
    public static bool Playing(string clipName)
    {
        // FindObjectsOfTypeAll also returns sources on inactive objects. The method is true if any
        // source is playing a clip with this exact name.
        return Resources.FindObjectsOfTypeAll(typeof(AudioSource)).Cast<AudioSource>().Any(s => s.isPlaying && s.clip && s.clip.name == clipName);
    }

    /// <summary>
    /// Holds the key for exactly one engine step and then releases it, so a single frame sees the
    /// press.
    /// </summary>
    public static void Press(KeyCode key) { Input.SetKey(key, true); Engine.Step(); Input.SetKey(key, false); }
    public static void Press(string button) { Input.SetButton(button, true); Engine.Step(); Input.SetButton(button, false); }
    /// <summary>
    /// Sends the named trigger message to target with other's Collider2D, adding a BoxCollider2D to
    /// other if it has none.
    /// </summary>
    public static void Enter(this GameObject target, GameObject other, string message = "OnTriggerEnter2D")
    {
        target.SendMessage(message, other.GetComponent<Collider2D>() ?? other.AddComponent<BoxCollider2D>());
    }

    // James as chapter 1 holds him: controller, body, sprite child, inventory of three slots, stamina bar, sounds,
    // with the dialogue bubble, the examine window and the main camera beside him.
    public static PlayerController James(float x = 0)
    {
        // The camera comes first so that Camera.main exists while the rest is built.
        MainCamera();
        GameObject bubble = Make("DialogueBubble", null, false);
        Make("Dialogue").With<Dialogue>(("dialogueObject", bubble), ("text", bubble.AddComponent<TextMeshPro>()), ("textWriteSpeed", 0.01f));
        GameObject window = Make("ExamineWindow");
        window.Anim();
        window.With<ExamineWindow>(("contentImage", Make("Image").AddComponent<Image>()), ("contentText", Make("Text").AddComponent<TextMeshProUGUI>()),
            ("closeText", Make("Close").AddComponent<TextMeshProUGUI>()));
        GameObject bar = Make("StaminaBar");
        bar.Anim();
        Make("Stamina").With<StaminaScript>(("staminaBar", bar.AddComponent<Image>()));

        // James stays inactive until his controller, inventory and collider are set, then one step
        // lets them start.
        GameObject james = Make("James", null, false);
        james.tag = "Player";
        james.transform.position = new Vector3(x, 0, 0);
        GameObject sprite = Make("Sprite", james.transform);
        sprite.Anim(("Flashlight_Equip", 0.9f), ("Flashlight_Remove", 1f));
        sprite.AddComponent<GroundCheck>();
        GameObject flashlight = Make("Flashlight", james.transform, false);
        flashlight.Anim();
        GameObject slots = Make("Inventory", null, false);
        // Makes three slots, each with a sprite, an Animator with no clips and an InventorySlot,
        // to match the three-slot inventory.
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = Make("Slot" + i, slots.transform);
            slot.AddComponent<SpriteRenderer>();
            slot.Anim();
            slot.AddComponent<InventorySlot>();
        }
        PlayerController player = james.With<PlayerController>(("rb", james.AddComponent<Rigidbody2D>()), ("walkingSpeed", 200f), ("runningSpeed", 500f),
            ("LimpingSpeed", 100f), ("canMove", true), ("canRun", true), ("flashlightObject", flashlight));
        james.With<Inventory>(("inventoryObject", slots), ("CanEnableInventory", true));
        james.AddComponent<JamesSFXs>();
        james.AddComponent<BoxCollider2D>();
        james.SetActive(true);
        Engine.Step();
        return player;
    }

    // The slot animations move the slots; the host puts the one focused in the middle at x = 0.
    public static void PlaceSlots()
    {
        // Sets each slot's position from its animation state: the middle or focus states give x 0,
        // Left or MoveLeft gives -2, and any other state gives 2.
        foreach (GameObject slot in Inventory.instance.slots)
        {
            Animator a = slot.GetComponent<Animator>();
            bool middle = a.Is("Middle") || a.Is("FocusLeft") || a.Is("FocusRight");
            slot.transform.localPosition = new Vector3(middle ? 0 : a.Is("Left") || a.Is("MoveLeft") ? -2 : 2, 0, 0);
        }
    }

    public static Item Item(string name, Item.ItemType type, string text = "")
    {
        // The item is built inactive so that type and itemText are set before it starts.
        GameObject go = Make(name, null, false);
        go.AddComponent<SpriteRenderer>();
        Item item = go.With<Item>(("type", type), ("itemText", text));
        go.SetActive(true);
        return item;
    }

    public static GameObject MainCamera()
    {
        GameObject cam = Make("Main Camera", null, false);
        // The MainCamera tag is what lets Camera.main find this object.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.Anim();
        // The Fade child gets an Animator of its own.
        Make("Fade", cam.transform).Anim();
        cam.AddComponent<ProCamera2D>();
        cam.SetActive(true);
        return cam;
    }
}
