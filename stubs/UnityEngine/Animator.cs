// Stand-in for UnityEngine.Animator and AnimatorStateInfo: the current state of each layer and the
// parameters are kept; a state's normalizedTime grows by deltaTime x speed each frame, between Update
// and LateUpdate (a clip is taken as one second long). States are known by the hash of their name, as
// in Unity, so Play by name and by StringToHash reach the same state. Animation events are not fired.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        class LayerState
        {
            internal int hash;
            internal float time;
        }

        const string BaseLayer = "Base Layer.";
        readonly Dictionary<int, LayerState> layers = new Dictionary<int, LayerState>();
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;

        static Animator() { EngineLoop.AnimationStep += AdvanceAll; }

        static void AdvanceAll()
        {
            foreach (Animator a in EngineLoop.Components<Animator>(false))
                if (a.enabled)
                    foreach (LayerState s in a.layers.Values) s.time += Time.deltaTime * a.speed;
        }

        public static int StringToHash(string name)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(name);
            return (int)Crc32.Compute(bytes, 0, bytes.Length);
        }

        // A state is kept by the hash of its short name (a "Base Layer." path is reduced to it).
        internal static int StateHash(string stateName)
        {
            return StringToHash(stateName.StartsWith(BaseLayer) ? stateName.Substring(BaseLayer.Length) : stateName);
        }

        LayerState Layer(int layer)
        {
            if (layer < 0) layer = 0;
            LayerState s;
            if (!layers.TryGetValue(layer, out s)) { s = new LayerState(); layers[layer] = s; }
            return s;
        }

        public void Play(string stateName) { Play(StateHash(stateName), -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(StateHash(stateName), layer, normalizedTime); }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
        // Without a time, playing the state already playing goes on from where it is, as in Unity.
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            LayerState s = Layer(layer);
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (s.hash == stateNameHash) return;
                normalizedTime = 0f;
            }
            s.hash = stateNameHash;
            s.time = normalizedTime;
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            LayerState s = Layer(layerIndex);
            return new AnimatorStateInfo(s.hash, s.time);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly int hash;
        readonly float time;

        internal AnimatorStateInfo(int hash, float time) { this.hash = hash; this.time = time; }

        public float normalizedTime { get { return time; } }
        public bool IsName(string name) { return Animator.StateHash(name) == hash; }
    }
}
