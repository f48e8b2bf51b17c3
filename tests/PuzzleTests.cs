/*
 * Plays two chapter scenarios from start to finish. Each test builds its objects with Scene's
 * helpers and activates them. It then moves time forward with Engine.Step and Engine.Run and
 * checks the state after each stretch. The first test opens the emblem puzzle from the goo room,
 * solves a known two-piece swap and checks what follows. The second lets the doll scene play out
 * while it is examined, then drags over the scratched image until the examine window may close.
 * Each test calls Reset first, because James() sets up the shared Dialogue, Inventory and
 * ExamineWindow instances anew.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class PuzzleTests
{
    /// <summary>
    /// Lays out 16 pieces in a 4x4 grid two units apart: piece i sits at (i % 4 * 2, i / 4 * 2), so
    /// piece 6 is at (4, 2) and piece 15 at (6, 6). OriginalPositionOfPieces starts as sixteen zero
    /// vectors. The opened puzzle is expected to fill it from the pieces.
    /// </summary>
    static Puzzle_Solver Board(GameObject parent, GameObject emblem)
    {
        GameObject board = Make("Board", parent.transform);
        for (int i = 0; i < 16; i++)
        {
            GameObject piece = Make("Piece" + i, board.transform);
            piece.transform.position = new Vector3(i % 4 * 2, i / 4 * 2, 0);
            piece.AddComponent<SpriteRenderer>();
            piece.With<PuzzlePiece>(("DefaultMaterial", new Material()), ("SelectedMaterial", new Material()));
        }
        return board.With<Puzzle_Solver>(("OriginalPositionOfPieces", new Vector3[16]), ("PiecesToShuffle", 10), ("EmblemPuzzleTrigger", emblem), ("SwapSound", Clip("swap")));
    }

    // The host lays the board out as solved but for two pieces, as a player half way through would have it.
    static void Arrange(Puzzle_Solver solver, int a, int b)
    {
        // Child i of the board is piece i, so this index lines up with OriginalPositionOfPieces.
        for (int i = 0; i < 16; i++) solver.transform.GetChild(i).position = solver.OriginalPositionOfPieces[i];
        // Swapping the homes of a and b leaves exactly those two pieces out of place.
        solver.transform.GetChild(a).position = solver.OriginalPositionOfPieces[b];
        solver.transform.GetChild(b).position = solver.OriginalPositionOfPieces[a];
    }

    /// <summary>
    /// Stands in for a mouse click on piece i, which is reached through its child index.
    /// </summary>
    static void Click(Puzzle_Solver solver, int i) { solver.transform.GetChild(i).gameObject.SendMessage("OnMouseDown"); }

    [Fact]
    public void J12_SolvingTheEmblemPuzzleBleedsTheEyesAndGivesTheEmblem()
    {
        Reset();
        PlayerController james = James();
        GameObject[] eyes = Enumerable.Range(0, 3).Select(i => Make("Eyes" + i)).ToArray();
        foreach (GameObject e in eyes) e.Anim();
        GameObject goo = Make("GooRoom", null, false);
        AudioSource heart = goo.AddComponent<AudioSource>();
        heart.clip = Clip("heartbeat");
        heart.loop = true;
        // The eyes are passed as an array, so index 0 and index 2 below are the first and last eye
        // the scenario handles.
        goo.With<GooRoomScenario>(("ScreamsSound", Clip("scream")), ("HeartBeat", heart), ("PakoEyes", eyes));
        goo.SetActive(true);
        // One step after activation the first eye is hidden, and six seconds later all three are
        // back.
        Engine.Step();
        Assert.False(eyes[0].activeSelf);
        Engine.Run(6);
        Assert.True(eyes.All(e => e.activeSelf));
        goo.Enter(james.gameObject);
        Assert.True(heart.isPlaying);

        // The puzzle board and the balloon objects start inactive, and the test expects the
        // trigger to show them.
        GameObject puzzle = Make("PuzzleBoardCamera", null, false), fade = Make("PuzzleFade"), root = Make("CameraRoot");
        GameObject balloon = Make("Balloon", null, false), balloonText = Make("BalloonText", null, false);
        fade.Anim();
        Texture2D cursor = new Texture2D(32, 32);
        GameObject emblem = Make("Emblem", null, false);
        emblem.AddComponent<SpriteRenderer>();
        Puzzle_Solver solver = Board(puzzle, emblem);
        emblem.With<EmblemPuzzleTrigger>(("FadeScreen", fade), ("PuzzleObject", puzzle), ("cursorTexture", cursor), ("GooRoomManager", goo), ("CameraRoot", root),
            ("balloon", balloon), ("BallonTextTrigger", balloonText), ("Puzzle_Solver_Script", solver), ("itemText", "The Smiths' emblem."), ("type", Item.ItemType.Examine));
        emblem.SetActive(true);
        emblem.Enter(james.gameObject);

        // The button is held for a single frame while James stands in the emblem's trigger.
        Press("Interact");
        Assert.True(fade.activeSelf && fade.Is("PuzzleFadeIn"));
        Assert.False(james.canMove);
        // Just past two seconds the fade-in has finished and the board has replaced the camera
        // root.
        Engine.Run(2.02f);
        Assert.True(puzzle.activeSelf);
        Assert.False(root.activeSelf);
        Assert.Equal(cursor, Cursor.texture);
        Assert.Equal(new Vector3(6, 6, 0), solver.OriginalPositionOfPieces[15]);
        // PiecesToShuffle is 10, so ten distinct indices are expected.
        Assert.Equal(10, Get<int[]>(solver, "shuffledIndex").Distinct().Count());
        // A shuffle can put every piece back in its home, so Completed is compared with the real
        // layout rather than assumed false.
        bool home = Enumerable.Range(0, 16).All(i => solver.transform.GetChild(i).position == solver.OriginalPositionOfPieces[i]);
        Assert.Equal(home, solver.Completed);

        // Replaces the random shuffle with a fixed layout, so the clicks below have a known
        // outcome.
        Arrange(solver, 5, 6);
        Click(solver, 5);
        // Piece 15 is already in its home, and the test expects it to stay there after being
        // picked.
        Click(solver, 15);
        Assert.Equal(solver.OriginalPositionOfPieces[15], solver.transform.GetChild(15).position);
        Engine.Run(0.5f);
        // Half a second after the pair of clicks, the selection is expected to be cleared so that
        // a new pair can start.
        Assert.Null(solver.SelectedPiece1);
        Click(solver, 5);
        // Swapping 5 and 6 back puts every piece home, which finishes the puzzle.
        Click(solver, 6);
        Assert.True(solver.Completed);
        Assert.True(Playing("swap"));
        Assert.Null(Cursor.texture);
        Engine.Run(2);
        Assert.False(puzzle.activeSelf);
        Assert.True(root.activeSelf);
        // The timing is cumulative from the solve: the board closes at about 2 s and the scream
        // starts by 3.1 s.
        Engine.Run(1.1f);
        Assert.True(Playing("scream"));
        Assert.True(eyes[0].Is("BloodyEyes"));
        Engine.Run(1.2f);
        Assert.True(james.canMove);
        Assert.False(fade.activeSelf);
        Assert.True(eyes[2].Is("BloodyEyes"));
        // By about 4.3 s the heartbeat loop that started when James entered the goo room has
        // stopped.
        Assert.False(heart.isPlaying);
        // The dialogue shows the emblem's itemText followed by one space.
        Assert.Equal("The Smiths' emblem. ", Dialogue.instance.text.text);
        Engine.Run(1);
        // One second later the emblem has become usable and sits in the first inventory slot.
        Assert.Equal(Item.ItemType.Usable, emblem.GetComponent<EmblemPuzzleTrigger>().type);
        Assert.Equal(Inventory.instance.slots[0].transform, emblem.transform.parent);
        Assert.True(balloon.activeSelf && balloonText.activeSelf);
    }

    [Fact]
    public void J13_TheDollFallsWhileExaminedAndCleaningTheImageLetsTheWindowClose()
    {
        Reset();
        PlayerController james = James();
        // Fallen, candle and idle clock start active, sitting and animated clock inactive, and the
        // scenario flips them on start.
        GameObject fallen = Make("DollFallen"), sitting = Make("DollSitting", null, false), candle = Make("Candle");
        GameObject clockAnimated = Make("ClockAnimated", null, false), clockIdle = Make("ClockIdle"), lights = Make("Lights");
        GameObject scratch = Make("Scratch");
        scratch.AddComponent<Image>();
        CleanImageMouseDrag cleaner = scratch.AddComponent<CleanImageMouseDrag>();
        Texture2D cursor = new Texture2D(32, 32);
        GameObject doll = Make("Doll", null, false);
        // Clip lengths come from Scene.Clip's seconds argument: the footsteps last 2 s, the match
        // and the fall 1 s each.
        doll.With<DollScenario>(("DollFallen", fallen), ("DollSitting", sitting), ("Candle", candle), ("GrabdFatherClockAnimated", clockAnimated),
            ("GrabdFatherClockIdle", clockIdle), ("Lights", lights), ("ScratchAbleImage", scratch), ("DollFootSteps", Clip("footsteps", 2)),
            ("LightingUpMatch", Clip("match", 1)), ("DollFalling", Clip("fall", 1)), ("cursorTexture", cursor));
        // Written with Scene in front, because Item on its own names the Item type here.
        Item item = Scene.Item("Doll item", Item.ItemType.Examine, "A porcelain doll.");
        doll.SetActive(true);
        Engine.Step();
        Assert.True(sitting.activeSelf);
        Assert.False(fallen.activeSelf || candle.activeSelf || scratch.activeSelf);

        doll.Enter(james.gameObject);
        Assert.True(scratch.activeSelf);
        item.gameObject.SendMessage("OnMouseDown");
        // The checks below are cumulative from the click: cursor at 0.52 s, footsteps by 1.52 s,
        // match by 4.02 s and fall by 5.52 s.
        Engine.Run(0.52f);
        Assert.Equal(cursor, Cursor.texture);
        Assert.False(ExamineWindow.instance.canClose);
        Engine.Run(1);
        Assert.True(Playing("footsteps"));
        Engine.Run(2.5f);
        Assert.True(Playing("match"));
        Engine.Run(1.5f);
        Assert.True(Playing("fall"));
        // The doll still sits while its fall sound plays, and the fallen state appears two seconds
        // later.
        Assert.True(sitting.activeSelf);
        Engine.Run(2);
        Assert.True(fallen.activeSelf && candle.activeSelf && clockAnimated.activeSelf);
        Assert.False(sitting.activeSelf || clockIdle.activeSelf || lights.activeSelf);

        // Two hundred drags are not expected to clean the image, and the window stays locked.
        for (int i = 0; i < 200; i++) cleaner.OnDrag(new PointerEventData());
        Assert.True(scratch.activeSelf);
        Assert.False(ExamineWindow.instance.canClose);
        // Stops as soon as the image hides, and the test expects that to happen within fifty more
        // drags.
        for (int i = 0; i < 50 && scratch.activeSelf; i++) cleaner.OnDrag(new PointerEventData());
        Assert.False(scratch.activeSelf);
        Assert.Equal("Press 'E' to close", ExamineWindow.instance.closeText.text);
        Assert.True(ExamineWindow.instance.canClose);
        // Closing also clears the custom cursor, and the window is off half a second later.
        Press("Interact");
        Assert.Null(Cursor.texture);
        Engine.Run(0.5f);
        Assert.False(ExamineWindow.instance.windowOn);
        Assert.True(james.canMove);
    }
}
