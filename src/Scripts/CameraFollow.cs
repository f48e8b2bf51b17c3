/*
 * Keeps the camera on the player every physics step. It can first ease toward a point 2.7 units
 * above the player, then either clamps into the current room's box or snaps straight to the
 * player. RoomManager's currentRoom picks which camBounds entry applies. The Set methods record
 * the camera's present position as a room's corner. Start needs PlayerController.instance to be
 * set already, and Awake publishes this component through the static instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public static CameraFollow instance;
    [Header("Follow Smooth Speed")]
    public float smoothFactor; 

    private GameObject player;

    [Header("Booleans")]
    public bool bounds;
    public bool follow;
    public float zoomOffset;
    public ZoomType zoomLevel;

    [System.Serializable]
    public class CameraBound
    {
        public Vector3 min; 
        public Vector3 max;
    }

    public List<CameraBound> camBounds; // list of bounds per room in the same order of Rooms

    [Header("Parallax Speed Modifier")]
    public float parallaxSpeed = 1f;

    private void Awake()
    {
        instance = this;
    }
        
    void Start ()
    {
        player = PlayerController.instance.gameObject;
        // set camera spawn point to player pos but with cam offset on z axis 
        transform.position = new Vector3(player.transform.position.x, transform.position.y, -10); 
    }

    /// <summary>
    /// With smoothFactor 5 and a 0.02 s fixed step, Lerp closes 10% of the remaining gap each call,
    /// because Time.deltaTime inside FixedUpdate returns the fixed step.
    /// </summary>
    private void FixedUpdate()
    {
        if (follow)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(player.transform.position.x
                                                                   , player.transform.position.y + 2.7f
                                                                   , player.transform.position.z)
                                                                    , smoothFactor * Time.deltaTime);
            
        }

        if (bounds)
        {
            // Narrows only the horizontal range as the camera zooms out. At orthographicSize 7 the
            // offset is (7-5)*1.8 = 3.6, so x is clamped to [min.x+3.6, max.x-3.6]; at size 5 it
            // is zero. The y and z limits stay as stored.
            zoomOffset = (Camera.main.orthographicSize - 5) * 1.8f;

            // currentRoom must be a valid index into camBounds.
            Vector3 currMin = camBounds[RoomManager.instance.currentRoom].min;
            currMin.x += zoomOffset;
            Vector3 currMax = camBounds[RoomManager.instance.currentRoom].max;
            currMax.x -= zoomOffset;

            transform.position = new Vector3(Mathf.Clamp(transform.position.x
                                                             , currMin.x
                                                             , currMax.x)
                                                     , Mathf.Clamp(transform.position.y,
                                                                     camBounds[RoomManager.instance.currentRoom].min.y,
                                                                     camBounds[RoomManager.instance.currentRoom].max.y)
                                                     , Mathf.Clamp(transform.position.z,
                                                                     camBounds[RoomManager.instance.currentRoom].min.z,
                                                                     camBounds[RoomManager.instance.currentRoom].max.z)
                                                   );
        } else
        {
            // Without bounds, the camera is placed directly at the player, 2 units up and at z
            // -10, which overwrites any easing done above.
            transform.position = new Vector3(player.transform.position.x
                                                , player.transform.position.y + 2f
                                                , -10);
        }
            
    }

    public void SetMinCamPosition(int i)
    {
        // Stores the whole current position, z included, as corner i.
        camBounds[i].min = transform.position;
    }

    public void SetMaxCamPosition(int i)
    {
        camBounds[i].max = transform.position;
    }

    public void SetPosition(Vector3 pos)
    {
        transform.position = pos;
    }
}
