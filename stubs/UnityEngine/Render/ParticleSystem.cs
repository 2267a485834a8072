// Stand-in for Unity's ParticleSystem (UnityEngine): Play/Stop and a timed isPlaying; no particles.
using UnityEngine;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField] private float duration = 1f;
        [SerializeField] private MinMaxGradient startColor = new MinMaxGradient(Color.white);
        private bool started;
        private float startTime;

        // Playing from Play until main.duration seconds of Time.time have passed, or until Stop.
        public bool isPlaying
        {
            get { return started && Time.time - startTime < duration; }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public void Play()
        {
            started = true;
            startTime = Time.time;
        }

        public void Stop()
        {
            started = false;
        }

        // Bound to its system: setting a property on a copy changes the system.
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxGradient startColor
            {
                get { return system.startColor; }
                set { system.startColor = value; }
            }

            public float duration
            {
                get { return system.duration; }
                set { system.duration = value; }
            }
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color)
            {
                this.color = color;
            }

            public Color color { get; set; }
        }
    }
}
