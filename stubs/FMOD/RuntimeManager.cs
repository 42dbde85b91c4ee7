// Stand-in for FMOD for Unity (FMODUnity): RuntimeManager and the EventRef attribute. Nothing is played: one-shots
// are recorded in order, instances and buses keep the state set on them. Bus paths are case-insensitive, as in FMOD.
using System.Collections.Generic;
using UnityEngine;
using FMOD.Studio;

namespace FMODUnity
{
    public static class RuntimeManager
    {
        static readonly Dictionary<string, Bus> buses = new Dictionary<string, Bus>(System.StringComparer.OrdinalIgnoreCase);

        /// <summary>Stand-in only: the event paths played with PlayOneShot, oldest first.</summary>
        public static readonly List<string> PlayedOneShots = new List<string>();

        public static void PlayOneShot(string path, Vector3 position) { PlayedOneShots.Add(path); }

        public static EventInstance CreateInstance(string path) { return new EventInstance(true); }

        public static Bus GetBus(string path)
        {
            Bus bus;
            if (!buses.TryGetValue(path, out bus))
            {
                bus = new Bus(true);
                buses[path] = bus;
            }
            return bus;
        }

        internal static void Reset() { buses.Clear(); }
    }

    public class EventRefAttribute : PropertyAttribute { }
}
