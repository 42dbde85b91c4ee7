// Stand-in for UnityEngine.ParticleSystem: data only. Play/Stop keep whether it plays; the particles are
// the ones SetParticles stored (nothing is emitted or drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        List<Particle> particles = new List<Particle>();
        int particleLimit = 1000;

        public bool isPlaying { get; private set; }
        public Color startColor { get; set; } = Color.white;
        public int maxParticles { get { return particleLimit; } set { particleLimit = Mathf.Max(0, value); } }
        public MainModule main { get { return new MainModule(this); } }

        // Play and Stop act on the child systems too, and Clear(true) does, as in Unity.
        ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
        public void Play() { foreach (ParticleSystem ps in Systems(true)) ps.isPlaying = true; }
        public void Clear(bool withChildren) { foreach (ParticleSystem ps in Systems(withChildren)) ps.particles.Clear(); }

        public int GetParticles(Particle[] particles)
        {
            int n = Mathf.Min(particles.Length, this.particles.Count);
            for (int i = 0; i < n; i++) particles[i] = this.particles[i];
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            this.particles.Clear();
            for (int i = 0; i < size && i < particles.Length && i < particleLimit; i++) this.particles.Add(particles[i]);
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public int maxParticles { get { return system.maxParticles; } set { system.maxParticles = value; } }
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Color32 startColor { get; set; }
        }
    }
}
