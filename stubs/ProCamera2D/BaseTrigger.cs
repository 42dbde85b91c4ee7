// Stand-in for ProCamera2D's trigger base class: the camera it works for, and the axis helpers of a 2D camera
// on the XY plane (H = horizontal = x, V = vertical = y, D = depth = z).
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class BaseTrigger : MonoBehaviour
    {
        public ProCamera2D ProCamera2D;

        protected virtual void Awake()
        {
            if (ProCamera2D == null) ProCamera2D = ProCamera2D.Instance;
        }

        protected float Vector3H(Vector3 v) { return v.x; }
        protected float Vector3V(Vector3 v) { return v.y; }
        protected float Vector3D(Vector3 v) { return v.z; }
        protected Vector3 VectorHVD(float h, float v, float d) { return new Vector3(h, v, d); }
    }
}
