// Stand-in for ProCamera2D's trigger boundaries extension: the boundary values are data; SetBoundaries finds the
// camera and sets nothing on it (nothing is clamped or drawn).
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
        }
    }
}
