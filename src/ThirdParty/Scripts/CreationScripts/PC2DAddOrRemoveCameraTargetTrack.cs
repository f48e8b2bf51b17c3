/*
 * A timeline track for the add-or-remove clips. Before building the mixer, it gives each clip
 * asset its own TimelineClip, which the asset passes on to its behaviour.
 */
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

[TrackColor(1f, 0, 0.3403339f)]
[TrackClipType(typeof(PC2DAddOrRemoveCameraTargetClip))]
public class PC2DAddOrRemoveCameraTargetTrack : TrackAsset
{
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
    {
        foreach (TimelineClip clip in GetClips())
        {
            PC2DAddOrRemoveCameraTargetClip shakeClip = clip.asset as PC2DAddOrRemoveCameraTargetClip;
            // Clips whose asset is some other type are skipped.
            if (shakeClip != null)
                shakeClip.ClipReference = clip;
        }

        // The mixer gets one input per clip.
        return ScriptPlayable<PC2DAddOrRemoveCameraTargetMixerBehaviour>.Create(graph, inputCount);
    }
}
