using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scene;

public class DialogueTests
{
    static string Said() { return Dialogue.instance.text.text; }

    [Fact]
    public void J6_TypesPagesSkipsHidesAndRaisesTheEndByType()
    {
        Reset();
        James();
        int normal = 0, door = 0;
        Dialogue.DialougeFinished onNormal = () => normal++, onDoor = () => door++;
        Dialogue.NormalText += onNormal;
        Dialogue.DoorText += onDoor;
        try
        {
            Dialogue.instance.ShowText("Hello there.* Second page", DialougeType.Normal);
            Assert.Equal("H", Said());
            Engine.Run(0.5f);
            Assert.Equal("Hello there. ", Said());
            Press("Interact");
            Engine.Run(0.5f);
            Assert.Equal("Second page ", Said());
            Engine.Run(5.6f);
            Assert.False(Dialogue.instance.dialogueObject.activeSelf);
            Assert.Equal((1, 0), (normal, door));

            Dialogue.instance.ShowText("Open it", DialougeType.Door);
            Engine.Run(0.5f);
            Assert.True(Dialogue.instance.dialogueObject.activeSelf);
            Press("A");
            Engine.Run(0.6f);
            Assert.False(Dialogue.instance.dialogueObject.activeSelf);
            Assert.Equal((1, 1), (normal, door));

            Dialogue.instance.ShowText("Just looking", DialougeType.None);
            Engine.Run(6);
            Assert.False(Dialogue.instance.dialogueObject.activeSelf);
            Assert.Equal((1, 1), (normal, door));
        }
        finally
        {
            Dialogue.NormalText -= onNormal;
            Dialogue.DoorText -= onDoor;
        }
    }

    [Fact]
    public void J6_AFullTextBoxStartsANewPageAnIntroKeepsTheBubbleAndWallsFlipIt()
    {
        Reset();
        James();
        Dialogue.instance.text.maxVisibleCharacters = 8;
        Dialogue.instance.ShowText("one two one four", DialougeType.None);
        Engine.Run(0.5f);
        Assert.Equal("one two ", Said());
        Press("Interact");
        Engine.Run(0.5f);
        Assert.Equal("one ", Said());
        Press("Interact");
        Engine.Run(0.5f);
        Assert.Equal("four ", Said());

        Engine.BuildScenes.Add("Chapter_000_Intro");
        SceneManager.LoadScene(0);
        James();
        Dialogue.instance.ShowText("It was dark", DialougeType.None);
        Engine.Run(10);
        Assert.True(Dialogue.instance.dialogueObject.activeSelf);
        Assert.Equal("It was dark ", Said());

        GameObject bubble = Make("Bubble");
        bubble.transform.localPosition = new Vector3(2, 3, 0);
        GameObject fix = Make("James");
        fix.With<DialogueBubblePositionFix>(("dialogueBubble", bubble.transform));
        fix.Enter(Make("Table"));
        Assert.Equal(new Vector3(2, 3, 0), bubble.transform.localPosition);
        fix.Enter(Make("LeftWall"));
        Assert.Equal(new Vector3(-2, 3, 0), bubble.transform.localPosition);
        fix.Enter(Make("LeftWall"), "OnTriggerExit2D");
        Assert.Equal(new Vector3(2, 3, 0), bubble.transform.localPosition);
    }

    static DialogueObjectTrigger Trigger(string name, DialogueObjectTrigger.InteractionType type, params (string, object)[] fields)
    {
        GameObject go = Make(name, null, false);
        go.AddComponent<SpriteRenderer>();
        DialogueObjectTrigger t = go.With<DialogueObjectTrigger>(fields);
        t.type = type;
        t.textTrigger = true;
        t.textsEN = new List<string> { "Creepy." };
        t.textsSP = new List<string> { "Escalofriante." };
        return t;
    }

    [Fact]
    public void J7_AnImportantTriggerPlaysEverythingInOrderAndHoldsJames()
    {
        Reset();
        PlayerPrefs.SetString("language", "spanish");
        PlayerController james = James();
        GameObject lamp = Make("Lamp"), box = Make("Box"), hidden = Make("Hidden", null, false);
        Animator first = lamp.Anim(("Swing", 1)), second = box.Anim(("Fall", 2));
        Rigidbody2D rb = box.AddComponent<Rigidbody2D>();
        rb.bodyType = RigidbodyType2D.Kinematic;
        int events = 0;
        DialogueObjectTrigger t = Trigger("Painting", DialogueObjectTrigger.InteractionType.AutoTrigger,
            ("importantTrigger", true), ("oneTime", true), ("audioTrigger", true), ("timeToTriggerAudio", 1f), ("clip", Clip("whisper")),
            ("animationTrigger", true), ("physicsTrigger", true), ("rbObject", rb), ("eventTrigger", true),
            ("animators", new List<DialogueObjectTrigger.AnimatorTrigger> {
                new DialogueObjectTrigger.AnimatorTrigger { animator = first, startTime = 0.5f, animationName = "Swing" },
                new DialogueObjectTrigger.AnimatorTrigger { animator = second, startTime = 1, animationName = "Fall" } }));
        t.action.AddListener(() => events++);
        t.gameObject.With<ScenarioTrigger>(("toggleObjectEnabled", true), ("toggleObject", new[] { hidden }));
        t.gameObject.SetActive(true);
        Engine.Step();

        t.gameObject.Enter(james.gameObject);
        Assert.False(james.canMove);
        Assert.Equal(RigidbodyType2D.Dynamic, rb.bodyType);
        Assert.Equal(1, events);
        Assert.True(hidden.activeSelf);
        Engine.Run(0.6f);
        Assert.True(first.Is("Swing"));
        Assert.False(second.Is("Fall"));
        Assert.Equal("Escalofriante. ", Dialogue.instance.text.text);
        Engine.Run(0.5f);
        Assert.True(Playing("whisper"));
        Assert.False(second.Is("Fall"));
        Engine.Run(0.5f);
        Assert.True(second.Is("Fall"));
        Engine.Run(1.8f);
        Assert.False(james.canMove);
        Engine.Run(0.2f);
        Assert.True(james.canMove);

        t.gameObject.Enter(james.gameObject);
        Assert.Equal(1, events);
    }

    [Fact]
    public void J7_AClickTriggerOutlinesOnApproachAndRepeatsItsText()
    {
        Reset();
        PlayerPrefs.SetString("language", "english");
        PlayerController james = James();
        Sprite normal = Scene.Sprite(), outlined = Scene.Sprite();
        int events = 0;
        DialogueObjectTrigger t = Trigger("Clock", DialogueObjectTrigger.InteractionType.ClickTrigger, ("eventTrigger", true));
        t.action.AddListener(() => events++);
        t.GetComponent<DialogObjectOutline>().SpriteNormal = normal;
        t.GetComponent<DialogObjectOutline>().SpriteOutlined = outlined;
        t.gameObject.SetActive(true);
        Engine.Step();

        t.gameObject.SendMessage("OnMouseDown");
        Assert.Equal(0, events);
        t.gameObject.Enter(james.gameObject);
        Assert.Equal(outlined, t.GetComponent<SpriteRenderer>().sprite);
        james.gameObject.Enter(t.gameObject, "OnTriggerStay2D");
        t.gameObject.SendMessage("OnMouseDown");
        Assert.Equal(1, events);
        t.gameObject.SendMessage("OnMouseDown");
        Assert.Equal(1, events);
        Engine.Run(6);
        t.gameObject.SendMessage("OnMouseDown");
        Assert.Equal(2, events);
        Engine.Run(0.5f);
        Assert.Equal("Creepy. ", Dialogue.instance.text.text);

        t.gameObject.Enter(james.gameObject, "OnTriggerExit2D");
        Assert.Equal(normal, t.GetComponent<SpriteRenderer>().sprite);
        Assert.False(Dialogue.instance.dialogueObject.activeSelf);
    }

    [Fact]
    public void J7_J14_ACheckpointOnStartHoldsJamesTillEscape()
    {
        Reset();
        PlayerPrefs.SetString("language", "english");
        PlayerController james = James();
        GameObject window = Make("CheckpointWindow", null, false);
        window.Anim();
        CheckpointWindow checkpoint = window.With<CheckpointWindow>(("content", Make("Content").AddComponent<TextMeshProUGUI>()), ("balloonPop", Clip("pop")));
        window.SetActive(true);
        DialogueObjectTrigger t = Trigger("Balloon Checkpoint", DialogueObjectTrigger.InteractionType.OnStartTrigger);
        t.gameObject.SetActive(true);
        Engine.Step();

        Assert.True(checkpoint.windowOn);
        Assert.Equal("Creepy.", checkpoint.content.text);
        Assert.True(window.Is("Show"));
        Assert.False(james.canMove);
        Press(KeyCode.Escape);
        Assert.False(checkpoint.windowOn);
        Assert.True(window.Is("Hide"));
        Assert.False(t.gameObject.activeSelf);
        Assert.True(Playing("pop"));
        Assert.True(james.canMove);
    }
}
