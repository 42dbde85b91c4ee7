// Stand-in for ProCamera2D's core component (Com.LuisPedroFonseca.ProCamera2D): the camera targets and follow
// settings are data the game sets and reads back; the camera is not moved (durations are not waited for).
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        static ProCamera2D instance;

        /// <summary>The live ProCamera2D of the scene (found there when the last one is gone), or null.</summary>
        public static ProCamera2D Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<ProCamera2D>();
                return instance;
            }
        }

        public List<CameraTarget> CameraTargets = new List<CameraTarget>();
        public float HorizontalFollowSmoothness = 0.15f;
        public float VerticalFollowSmoothness = 0.15f;

        void Awake() { instance = this; }

        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f, float targetInfluenceV = 1f, float duration = 0f, Vector2 targetOffset = default(Vector2))
        {
            CameraTarget target = new CameraTarget();
            target.TargetTransform = targetTransform;
            target.TargetOffset = targetOffset;
            CameraTargets.Add(target);
            return target;
        }

        public void RemoveAllCameraTargets(float duration = 0f) { CameraTargets.Clear(); }
    }

    public class CameraTarget
    {
        public Transform TargetTransform;
        public Vector2 TargetOffset;
    }
}
