// Stand-in for Com.LuisPedroFonseca.ProCamera2D: camera targets followed with smoothing, zoom-to-fit and the add/remove-target enum.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum PC2DAddOrRemoveCameraTarget { AddCameraTarget, RemoveCameraTarget }

    public class CameraTarget
    {
        public Transform TargetTransform;
        public float TargetInfluenceH = 1, TargetInfluenceV = 1;
    }

    public class ProCamera2D : MonoBehaviour
    {
        public static ProCamera2D Instance;
        public List<CameraTarget> CameraTargets = new List<CameraTarget>();
        public float HorizontalFollowSmoothness = 0.15f, VerticalFollowSmoothness = 0.15f;
        public Vector2 ScreenSizeInWorldCoordinates;

        void Awake() { Instance = this; }

        /// <summary>
        /// The duration is ignored here, so the target gets its full influence at once, whereas
        /// ProCamera2D blends the influence in over that time.
        /// </summary>
        public CameraTarget AddCameraTarget(Transform target, float targetInfluenceH = 1, float targetInfluenceV = 1, float duration = 0)
        {
            CameraTarget t = new CameraTarget { TargetTransform = target, TargetInfluenceH = targetInfluenceH, TargetInfluenceV = targetInfluenceV };
            CameraTargets.Add(t);
            return t;
        }
        /// <summary>
        /// The duration is ignored here too, so the target drops out at once instead of fading out.
        /// </summary>
        public void RemoveCameraTarget(Transform target, float duration = 0) { CameraTargets.RemoveAll(t => t.TargetTransform == target); }
        public CameraTarget GetCameraTarget(Transform target) { return CameraTargets.FirstOrDefault(t => t.TargetTransform == target); }

        public void MoveCameraInstantlyToPosition(Vector2 position)
        {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }

        Vector2 Goal()
        {
            List<CameraTarget> live = CameraTargets.Where(t => t.TargetTransform).ToList();
            float h = live.Sum(t => t.TargetInfluenceH), v = live.Sum(t => t.TargetInfluenceV);
            return new Vector2(h > 0 ? live.Sum(t => t.TargetTransform.position.x * t.TargetInfluenceH) / h : transform.position.x,
                               v > 0 ? live.Sum(t => t.TargetTransform.position.y * t.TargetInfluenceV) / v : transform.position.y);
        }

        public void Reset() { MoveCameraInstantlyToPosition(Goal()); }

        public void CalculateScreenSize()
        {
            float size = GetComponent<Camera>().orthographicSize;
            ScreenSizeInWorldCoordinates = new Vector2(size * 2 * Screen.width / Screen.height, size * 2);
        }

        static float Ease(float from, float to, float smoothness) { return smoothness <= 0 ? to : from + (to - from) * Mathf.Clamp01(Time.deltaTime / smoothness); }

        void LateUpdate()
        {
            Vector2 goal = Goal();
            transform.position = new Vector3(Ease(transform.position.x, goal.x, HorizontalFollowSmoothness), Ease(transform.position.y, goal.y, VerticalFollowSmoothness), transform.position.z);
        }
    }

    public class ProCamera2DZoomToFitTargets : MonoBehaviour
    {
        void LateUpdate()
        {
            List<Transform> targets = GetComponent<ProCamera2D>().CameraTargets.Where(t => t.TargetTransform).Select(t => t.TargetTransform).ToList();
            if (targets.Count == 0) return;
            float halfWidth = (targets.Max(t => t.position.x) - targets.Min(t => t.position.x)) / 2, halfHeight = (targets.Max(t => t.position.y) - targets.Min(t => t.position.y)) / 2;
            GetComponent<Camera>().orthographicSize = Mathf.Clamp(System.Math.Max(halfHeight, halfWidth * Screen.height / Screen.width), 1, float.MaxValue);
        }
    }
}
