/*
 * A timeline clip asset. For each clip it clones the template behaviour into the graph and hands
 * it the TimelineClip that the track assigned. It then resolves the exposed scene Transform
 * against the graph's resolver, so the behaviour gets a live target.
 */
using System;
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

[Serializable]
public class PC2DAddOrRemoveCameraTargetClip : PlayableAsset, ITimelineClipAsset
{
    public UnityEngine.Timeline.TimelineClip ClipReference { get; set; }

    /// <summary>
    /// None declares no optional clip capabilities, such as blending or looping.
    /// </summary>
    public ClipCaps clipCaps { get { return ClipCaps.None; } }

    public ExposedReference<Transform> cameraTarget;

    public PC2DAddOrRemoveCameraTargetBehaviour template = new PC2DAddOrRemoveCameraTargetBehaviour();

    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {
        ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour> playable = ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour>.Create(graph, template);
        PC2DAddOrRemoveCameraTargetBehaviour clone = playable.GetBehaviour();
        // ClipReference is set by the track before the mixer is built; the behaviour reads it for
        // its start time and display name.
        clone.ClipReference = ClipReference;
        clone.cameraTarget = cameraTarget.Resolve(graph.GetResolver());
        return playable;
    }
}
