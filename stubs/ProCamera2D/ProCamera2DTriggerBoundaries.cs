// Stand-in for ProCamera2D's trigger boundaries and numeric boundaries extensions: SetBoundaries makes this
// trigger's boundary values the camera's numeric boundaries (at once; nothing is clamped or drawn).
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DTriggerBoundaries : BaseTrigger
    {
        public bool _setAsStartingBoundaries;
        public float TopBoundary = 10f;
        public float BottomBoundary = -10f;
        public float LeftBoundary = -10f;
        public float RightBoundary = 10f;

        void Start()
        {
            if (_setAsStartingBoundaries) SetBoundaries();
        }

        public void SetBoundaries()
        {
            if (ProCamera2D == null) ProCamera2D = ProCamera2D.Instance;
            if (ProCamera2D == null) return;
            ProCamera2DNumericBoundaries numeric = ProCamera2D.GetComponent<ProCamera2DNumericBoundaries>();
            if (numeric == null) numeric = ProCamera2D.gameObject.AddComponent<ProCamera2DNumericBoundaries>();
            numeric.UseTopBoundary = numeric.UseBottomBoundary = numeric.UseLeftBoundary = numeric.UseRightBoundary = true;
            numeric.TopBoundary = TopBoundary;
            numeric.BottomBoundary = BottomBoundary;
            numeric.LeftBoundary = LeftBoundary;
            numeric.RightBoundary = RightBoundary;
        }
    }

    public class ProCamera2DNumericBoundaries : MonoBehaviour
    {
        public bool UseTopBoundary;
        public float TopBoundary = 10f;
        public bool UseBottomBoundary;
        public float BottomBoundary = -10f;
        public bool UseLeftBoundary;
        public float LeftBoundary = -10f;
        public bool UseRightBoundary;
        public float RightBoundary = 10f;
    }
}
