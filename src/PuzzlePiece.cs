using UnityEngine;

public class PuzzlePiece : MonoBehaviour
{
    private Puzzle_Solver SolverScript;
    private SpriteRenderer Rend;

    public Material DefaultMaterial;
    public Material SelectedMaterial;
    public Material WrongMove;

    // Start is called before the first frame update
    void Start()
    {
        //Store the Script into Var 
        SolverScript = gameObject.GetComponentInParent<Puzzle_Solver>();
        Rend = GetComponent<SpriteRenderer>();
    }
    private void OnMouseDown()
    {
        // The first click selects piece 1. A click on a different piece selects piece 2 and runs
        // the swap. Clicking piece 1 again, or clicking while both are set, is ignored until
        // ResetDelay clears the selection.
        if (SolverScript.SelectedPiece1 == null && SolverScript.SelectedPiece1 != this.gameObject)
        {
            #region FIRST_SQUARE
            //SolverScript = reference to the script
            //SelectedPiece1 - Accessing the var SelectedPiece1 to store the clicked object into the var
            SolverScript.SelectedPiece1 = this.gameObject;
            Rend.material = SelectedMaterial;
            #endregion
        }
        else if (SolverScript.SelectedPiece2 == null && SolverScript.SelectedPiece1 != this.gameObject)
        {
            #region SECOND_SQUARE
            // The material is set before SwapPieces runs, and it is reset along with the selection
            // after half a second.
            Rend.material = SelectedMaterial;
            SolverScript.SelectedPiece2 = this.gameObject;
            SolverScript.SwapPieces();
            #endregion
        }
    }

    public void FadeOutPieces()
    {
        Color c = GetComponent<SpriteRenderer>().color;
        // The piece stays at 0.2 alpha during a swap. FadeInPieces restores it to 1.
        c.a = 0.2f;
        GetComponent<SpriteRenderer>().color = c;
    }
    public void FadeInPieces()
    {
        Color c = GetComponent<SpriteRenderer>().color;
        c.a = 1f;
        GetComponent<SpriteRenderer>().color = c;
    }
    public void SetDefaultColor()
    {
        Rend.material = DefaultMaterial;
    }
}
