using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EazyTools.SoundManager;

public class Puzzle_Solver : MonoBehaviour
{
    [HideInInspector]
    public GameObject SelectedPiece1;
    [HideInInspector]
    public GameObject SelectedPiece2;
    [Header(">>Drag the Trigger that will Activate This Puzzle Game")]
    public GameObject EmblemPuzzleTrigger;


    /// <summary>
    /// This array must be sized in the inspector to at least the child count. Entry i records child
    /// i.
    /// </summary>
    public Vector3[] OriginalPositionOfPieces;
    private int PuzzlePeices;
    private bool CanSwap;
    public bool Completed;
    private int PiecesLeft;
    private int[] shuffledIndex;

    /// <summary>
    /// PiecesToShuffle counts down to 0 during Start, so after Start it no longer holds the
    /// configured count.
    /// </summary>
    [Range(1f, 10f)]
    public int PiecesToShuffle;

    public AudioClip SwapSound;
    public AudioClip CompletionSound;

    void Awake()
    {
        Completed = false;
    }
    // Start is called before the first frame update
    void Start()
    {
        //Creates the Variable to store the Random Int that will Shuffle the Pieces
        shuffledIndex = new int[PiecesToShuffle];

        // Every child is treated as a puzzle piece.
        PuzzlePeices = gameObject.transform.childCount;

        //Loop to store each pieces initial Position
        for (int i = 0; i < PuzzlePeices; i++)
        {
            //Store Position
            OriginalPositionOfPieces[i] = gameObject.transform.GetChild(i).transform.position;
        }
        //Calls Function to Randomize Array Positions
        GenerateRandomIndexToshuffle();
    }

    //Function that swaps the Pieces If Correct Input
    public void SwapPieces()
    {
        Vector3 SqaureBRICKSelectedPosition0 = SelectedPiece1.transform.position;
        Vector3 SqaureBRICKSelectedPosition1 = SelectedPiece2.transform.position;

        // A swap needs the same row and an x gap of at most 2, or the same column and a y gap of
        // at most 2. The row and column tests are exact, so (0,0) and (2,0) swap, but (0,0) and
        // (2,0.01) do not.
        float Pos_X = (SqaureBRICKSelectedPosition0.x) - (SqaureBRICKSelectedPosition1.x);
        float Pos_Y = (SqaureBRICKSelectedPosition0.y) - (SqaureBRICKSelectedPosition1.y);

        if (Pos_X <= 2f && Pos_X >= -2f && Pos_Y == 0f)
        {
            #region SWAP
            SelectedPiece1.transform.position = SqaureBRICKSelectedPosition1;
            SelectedPiece2.transform.position = SqaureBRICKSelectedPosition0;
            SelectedPiece1.GetComponent<PuzzlePiece>().FadeOutPieces();
            SelectedPiece2.GetComponent<PuzzlePiece>().FadeOutPieces();

            if (SwapSound)
            {
                SoundManager.PlaySound(SwapSound);
            }
            else
            {
                Debug.LogError("Assign Audio For Swapping");
            }
            #endregion
        }
        else if (Pos_X == 0f && Pos_Y <= 2f && Pos_Y >= -2f)
        {
            #region SWAP
            SelectedPiece1.transform.position = SqaureBRICKSelectedPosition1;
            SelectedPiece2.transform.position = SqaureBRICKSelectedPosition0;
            SelectedPiece1.GetComponent<PuzzlePiece>().FadeOutPieces();
            SelectedPiece2.GetComponent<PuzzlePiece>().FadeOutPieces();
            if (SwapSound)
            {
                SoundManager.PlaySound(SwapSound);
            }
            else
            {
                Debug.LogError("Assign Audio For Swapping");
            }
            #endregion
        }

        // These run even when the move is rejected, so the selection always clears after 0.5
        // seconds. Completion is checked at once because the positions have already moved.
        StartCoroutine(ResetDelay());
        CheckPuzzleCompletion();

    }
    //Function to Add a Delay of half a second while Swapping Colors of the Pieces for a better UI experienece
    IEnumerator ResetDelay()
    {
        // Both pieces stay selected for half a second, and clicks during that time are ignored.
        yield return new WaitForSeconds(0.5f);
        SelectedPiece1.GetComponent<PuzzlePiece>().FadeInPieces();
        SelectedPiece2.GetComponent<PuzzlePiece>().FadeInPieces();
        SelectedPiece1.GetComponent<PuzzlePiece>().SetDefaultColor();
        SelectedPiece2.GetComponent<PuzzlePiece>().SetDefaultColor();
        SelectedPiece1 = null;
        SelectedPiece2 = null;
    }
    //Function to Randomize the Initial Positions of the Puzzle Pieces
    public void RandomizePieces()
    {
        //Tempoarily stores the first position 
        Vector3 temp;
        // Child i trades places with child shuffledIndex[i], in order. With the indices [3,0],
        // child 0 swaps with 3, then child 1 swaps with 0.
        for (int i = 0; i < shuffledIndex.Length; i++)
        {
            //stores the first position
            temp = gameObject.transform.GetChild(i).transform.position;
            //Position the `start position object with the index`
            gameObject.transform.GetChild(i).transform.position = gameObject.transform.GetChild(shuffledIndex[i]).transform.position;
            //new position of the `index object`
            gameObject.transform.GetChild(shuffledIndex[i]).transform.position = temp;

        }
        // If the shuffle happens to put every piece back in place, the puzzle counts as solved at
        // once.
        CheckPuzzleCompletion();
    }
    //Functions to Check Puzzle completion Every time we Swap Pieces
    public void CheckPuzzleCompletion()
    {
        // A piece is out of place when its position differs from the recorded one. Unity's Vector3
        // == allows tiny float differences.
        PiecesLeft = 0;

        //Loop through all Square Pieces
        for (int i = 0; i < PuzzlePeices; i++)
        {
            if (OriginalPositionOfPieces[i] != gameObject.transform.GetChild(i).transform.position)
            {
                PiecesLeft++;
            }
        }
        //Check If the Pieces are in Correct Order
        if (PiecesLeft < 1)
        {
            Debug.Log("Solved");
            Completed = true;
            // This runs on every check that finds all pieces in place. Completed is not read
            // first.
            EmblemPuzzleTrigger.GetComponent<EmblemPuzzleTrigger>().OnPuzzleSolved();

            if (CompletionSound)
            {
                SoundManager.PlaySound(CompletionSound);
            }
            else
            {
                Debug.LogError("Assign Audio For Puzzle Completion");
            }
        }
    }

    #region Shuffler
    //GENERATES RANDOM INDEX TO SHUFFLE THE POSITIONS
    void GenerateRandomIndexToshuffle()
    {
        // Draws PiecesToShuffle distinct indices from 0 to 15, since the int maximum of
        // Random.Range is exclusive. Because indices reach 15, at least 16 children are needed.
        int count = 0;
        bool isRunning = true;

        while (isRunning)
        {
            //generates a random range
            int Randomize = Random.Range(0, 16);

            // The inner loop makes at most one pass. Each while pass either stores one new index,
            // rejects a duplicate, or finishes the shuffle.
            for (int i = 0; i < 5; i++)
            {
                //if the shuffledIndex is Shuffled upto the Number 
                if (PiecesToShuffle < 1)
                {
                    RandomizePieces();

                    //Stop the loop
                    isRunning = false;
                    break;
                }

                //checks if the Randomized number is already stored
                if (System.Array.IndexOf(shuffledIndex, Randomize, 0, count) >= 0)
                {
                    //If True, break the loop and check again for different number
                    break;
                }

                //Store The Randomized Number
                shuffledIndex[count] = Randomize;
                //adds count to count++
                count++;
                //Subtracts Pieces to shuffle to PiecesToShuffle--
                PiecesToShuffle--;
                break;
            }
        }
    }
    #endregion
}
