/*
 * Wraps the ProCamera2D on this object behind a static instance: ResetCamPos snaps the camera onto
 * a room, then FollowDelay sets follow smoothness to 1 for 0.2 s before restoring 0.3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class CameraController : MonoBehaviour
{
    public static CameraController instance;

    ProCamera2D pro;

    private void Awake() 
    {
        instance = this;
        pro = GetComponent<ProCamera2D>();
    }

    void Update()
    {
        // Debug key: pressing T recalculates the screen size.
        if (Input.GetKeyDown("t"))
        {
            pro.CalculateScreenSize();
        }
    }

    public void ResetCamPos(Transform room) 
    {
        // Keeps the room's x and y but forces z to -10.
        Vector3 roomPos = new Vector3(room.position.x, room.position.y, -10);

        pro.MoveCameraInstantlyToPosition(roomPos);
        StartCoroutine(FollowDelay());
    }

    IEnumerator FollowDelay()
    {
        pro.HorizontalFollowSmoothness = 1;
        pro.VerticalFollowSmoothness = 1;

        yield return new WaitForSeconds(0.2f);

        pro.HorizontalFollowSmoothness = 0.3f;
        pro.VerticalFollowSmoothness = 0.3f;
    }
}
