/*
 * Holds the data for one timeline clip that adds or removes a camera target. When the graph
 * starts, it relabels its clip so the timeline shows which of the two actions it performs.
 * ClipReference must be set before the graph starts.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using Com.LuisPedroFonseca.ProCamera2D;

[Serializable]
public class PC2DAddOrRemoveCameraTargetBehaviour : PlayableBehaviour
{
    public Transform cameraTarget;
    public PC2DAddOrRemoveCameraTarget action;

    public UnityEngine.Timeline.TimelineClip ClipReference { get; set; }
    public float ClipStartTime { get { return (float)ClipReference.start; } }

    public override void OnGraphStart(Playable playable)
    {
        ClipReference.displayName = action == PC2DAddOrRemoveCameraTarget.AddCameraTarget ? "Add Camera Target" : "Remove Camera Target";
        base.OnGraphStart(playable);
    }
}
