/*
 * Fires each clip's add or remove action once, at the moment playback time crosses the clip's
 * start. It remembers the previous frame's root time and triggers a clip when that time was at or
 * before the start and the current time is past it. Actions run only in play mode.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using Com.LuisPedroFonseca.ProCamera2D;

public class PC2DAddOrRemoveCameraTargetMixerBehaviour : PlayableBehaviour
{
    float _currentTime;

    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        int inputCount = playable.GetInputCount();

        Playable rootPlayable = playable.GetGraph().GetRootPlayable(0);
        float currTime = (float)rootPlayable.GetTime();

        for (int i = 0; i < inputCount; i++)
        {
            ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour> inputPlayable = (ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour>)playable.GetInput(i);
            PC2DAddOrRemoveCameraTargetBehaviour input = inputPlayable.GetBehaviour();

            // Example: with a previous time of 1.9, a current time of 2.05 and a clip at 2.0, the
            // action fires. On the next frame the previous time is 2.05, so it doesn't repeat.
            // Seeking back before 2.0 and playing forward fires it again.
            if (Application.isPlaying && _currentTime <= input.ClipStartTime && currTime > input.ClipStartTime)
            {
                if (input.action == PC2DAddOrRemoveCameraTarget.AddCameraTarget)
                    ProCamera2D.Instance.AddCameraTarget(input.cameraTarget);
                else
                    ProCamera2D.Instance.RemoveCameraTarget(input.cameraTarget);                    
            }
        }

        // The time is stored after the loop, so every input compares against the same previous
        // time.
        _currentTime = currTime;
    }
}
