// Stand-in for FMOD Studio's API (FMOD, FMOD.Studio): EventInstance, ParameterInstance and Bus are handles to a
// state they keep (started, paused, parameter values, volume); calls return RESULT.OK, no sound is made.
using System.Collections.Generic;

namespace FMOD
{
    /// <summary>
    /// Only two result codes exist here, while FMOD's RESULT has many more.
    /// </summary>
    public enum RESULT { OK = 0, ERR_INVALID_HANDLE = 30 }
}

namespace FMOD.Studio
{
    public enum STOP_MODE { ALLOWFADEOUT = 0, IMMEDIATE = 1 }

    public struct EventInstance
    {
        class State
        {
            public bool playing;
            public bool paused;
            public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        }

        readonly State state;

        internal EventInstance(bool created) { state = created ? new State() : null; }

        public RESULT start()
        {
            if (state == null) return RESULT.ERR_INVALID_HANDLE;
            state.playing = true;
            return RESULT.OK;
        }

        /// <summary>
        /// The mode is ignored here and playback is marked stopped at once, whereas FMOD with
        /// ALLOWFADEOUT lets the event fade out first.
        /// </summary>
        public RESULT stop(STOP_MODE mode)
        {
            if (state == null) return RESULT.ERR_INVALID_HANDLE;
            state.playing = false;
            return RESULT.OK;
        }

        public RESULT setPaused(bool paused)
        {
            if (state == null) return RESULT.ERR_INVALID_HANDLE;
            state.paused = paused;
            return RESULT.OK;
        }

        public RESULT setParameterValue(string name, float value)
        {
            if (state == null) return RESULT.ERR_INVALID_HANDLE;
            state.parameters[name] = value;
            return RESULT.OK;
        }

        public RESULT getParameter(string name, out ParameterInstance instance)
        {
            instance = new ParameterInstance(state == null ? null : state.parameters, name);
            return state == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }
    }

    public struct ParameterInstance
    {
        readonly Dictionary<string, float> values;
        readonly string name;

        internal ParameterInstance(Dictionary<string, float> values, string name) { this.values = values; this.name = name; }

        public RESULT setValue(float value)
        {
            if (values == null) return RESULT.ERR_INVALID_HANDLE;
            values[name] = value;
            return RESULT.OK;
        }
    }

    public struct Bus
    {
        class State { public float volume = 1f; }

        readonly State state;

        internal Bus(bool created) { state = created ? new State() : null; }

        public RESULT setVolume(float volume)
        {
            if (state == null) return RESULT.ERR_INVALID_HANDLE;
            state.volume = volume;
            return RESULT.OK;
        }

        public RESULT getVolume(out float volume)
        {
            volume = state == null ? 0f : state.volume;
            return state == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }
    }
}
