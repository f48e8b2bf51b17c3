using UnityEngine;

/// <summary>
/// Moves a dialogue bubble to the opposite side each time this object enters or leaves a trigger on
/// an object whose name contains "Wall".
/// </summary>
public class DialogueBubblePositionFix : MonoBehaviour
{
    public Transform dialogueBubble;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        FixPosition(collision.gameObject);
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        FixPosition(collision.gameObject);
    }

    void FixPosition(GameObject go)
    {
        if (go.name.Contains("Wall"))
        {
            // Local x of exactly 2 flips to -2; any other x, including -2, goes back to 2, and y
            // is always 3.
            if (dialogueBubble.localPosition.x == 2)
            {
                dialogueBubble.localPosition = new Vector3(-2, 3, 0);
            }
            else
                dialogueBubble.localPosition = new Vector3(2, 3, 0);
        }
    }
}
