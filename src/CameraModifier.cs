/*
 * Adds or removes a transform as a ProCamera2D target and switches the zoom-to-fit extension on or
 * off with it.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class CameraModifier : MonoBehaviour
{
    public void AddZoomFit(Transform t)
    {
        // The null check stops a transform from being added twice, so a repeat call changes
        // nothing.
        if (ProCamera2D.Instance.GetCameraTarget(t) == null)
        {
            ProCamera2D.Instance.AddCameraTarget(t, 1f, 1f, 4f);
            ProCamera2D.Instance.GetComponent<ProCamera2DZoomToFitTargets>().enabled = true;
        }

    }

    public void RemoveZoomFit(Transform t)
    {
        ProCamera2D.Instance.RemoveCameraTarget(t, 2);
        ProCamera2D.Instance.GetComponent<ProCamera2DZoomToFitTargets>().enabled = false;
    }
}
