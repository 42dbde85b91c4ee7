// Stand-in for ProCamera2D's shake extension and its ShakePreset asset: a shake is recorded, the camera is not moved.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DShake : MonoBehaviour
    {
        static ProCamera2DShake instance;

        /// <summary>The live ProCamera2DShake of the scene (found there when the last one is gone), or null.</summary>
        public static ProCamera2DShake Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<ProCamera2DShake>();
                return instance;
            }
        }

        public List<ShakePreset> ShakePresets = new List<ShakePreset>();

        /// <summary>Stand-in only: the preset of the last Shake call.</summary>
        public ShakePreset LastShake { get; private set; }

        void Awake() { instance = this; }

        public void Shake(ShakePreset preset) { LastShake = preset; }
    }

    public class ShakePreset : ScriptableObject { }
}
