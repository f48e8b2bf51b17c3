/*
 * Once StartFollowing is called, eases this object sideways toward the player each frame and keeps
 * its own y and z.
 */
using UnityEngine;

public class MoonFollow : MonoBehaviour
{
    [SerializeField] private bool followPlayer;

    public void StartFollowing()
    {
        followPlayer = true;
    }

    void Update()
    {
        if (followPlayer)
        {
            Vector3 movePos = new Vector3(PlayerController.instance.transform.position.x, transform.position.y, transform.position.z);
            // Lerping by deltaTime closes that fraction of the gap each frame, for example about
            // 1/60 at 60 fps, so the motion slows as the gap shrinks.
            transform.position = Vector3.Lerp(transform.position, movePos, Time.deltaTime);
        }
    }
}
