using UnityEngine;

//This class's role is trigger attached objects when the player has changed his/her current room
public class RoomManager : MonoBehaviour
{
    public delegate void RoomAction();
    public static event RoomAction RoomChanged;
    /// <summary>
    /// RoomChanged is null when nothing is subscribed, so the check avoids a
    /// NullReferenceException.
    /// </summary>
    public static void RoomChangedEvent()
    {

        if (RoomChanged != null)
        {
            RoomChanged();
        }

    }


    public static RoomManager instance;
    void Awake() { instance = this; }
    [Header("Current room index")]
    [SerializeField] public int currentRoom;

    private void Start()
    {
        // Raised once at start so listeners such as ParallaxEffect set up for the first room.
        RoomChangedEvent();
    }
}
