// Plain stand-in for the Unity engine: ParticleSystem. No particles are drawn or counted; the
// system only keeps time: while it plays and its emission is on, particles are being made, and
// the last ones made live startLifetime seconds more. Time moves in the system's Update, so an
// inactive system stands still.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A particle emitter. Defaults as the engine's: looping, duration 5 s, startLifetime 5 s,
    /// playOnAwake (it plays each time it becomes active), emission on. Deactivating it stops and
    /// clears it.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        /// <summary>The emission settings. A copy that writes through to its system.</summary>
        public struct EmissionModule
        {
            private readonly ParticleSystem m_system;

            internal EmissionModule(ParticleSystem system)
            {
                m_system = system;
            }

            public bool enabled
            {
                get { return m_system.m_emissionEnabled; }
                set { m_system.m_emissionEnabled = value; }
            }
        }

        /// <summary>The main settings. A copy that writes through to its system.</summary>
        public struct MainModule
        {
            private readonly ParticleSystem m_system;

            internal MainModule(ParticleSystem system)
            {
                m_system = system;
            }

            /// <summary>Whether emission starts again after each duration.</summary>
            public bool loop
            {
                get { return m_system.m_looping; }
                set { m_system.m_looping = value; }
            }

            /// <summary>Seconds one cycle of emission lasts.</summary>
            public float duration
            {
                get { return m_system.m_duration; }
                set { m_system.m_duration = Math.Max(0.05f, value); }
            }

            /// <summary>Seconds a particle lives (the stand-in takes a constant).</summary>
            public float startLifetime
            {
                get { return m_system.m_startLifetime; }
                set { m_system.m_startLifetime = Math.Max(0f, value); }
            }

            public bool playOnAwake
            {
                get { return m_system.m_playOnAwake; }
                set { m_system.m_playOnAwake = value; }
            }
        }

        [SerializeField] private bool m_looping = true;
        [SerializeField] private float m_duration = 5f;
        [SerializeField] private float m_startLifetime = 5f;
        [SerializeField] private bool m_playOnAwake = true;
        [SerializeField] private bool m_emissionEnabled = true;

        private bool m_isPlaying;
        private float m_playTime;
        // Seconds the youngest particle still lives; 0 when there are none.
        private float m_particleLife;

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public MainModule main { get { return new MainModule(this); } }

        /// <summary>True from Play until Stop, or for a system that does not loop, until its
        /// duration is over and its particles are gone.</summary>
        public bool isPlaying { get { return m_isPlaying; } }

        /// <summary>True while it plays or still has particles.</summary>
        public bool IsAlive()
        {
            return m_isPlaying || m_particleLife > 0f;
        }

        /// <summary>Starts playing from the start of its duration; nothing while inactive or already playing.</summary>
        public void Play()
        {
            if (m_isPlaying || !gameObject.activeInHierarchy)
            {
                return;
            }
            m_isPlaying = true;
            m_playTime = 0f;
            if (m_emissionEnabled)
            {
                m_particleLife = m_startLifetime;
            }
        }

        /// <summary>Stops making particles; those alive live out their lifetime.</summary>
        public void Stop()
        {
            m_isPlaying = false;
        }

        /// <summary>Removes the particles alive now.</summary>
        public void Clear()
        {
            m_particleLife = 0f;
        }

        private void OnEnable()
        {
            if (m_playOnAwake)
            {
                Play();
            }
        }

        private void OnDisable()
        {
            m_isPlaying = false;
            m_particleLife = 0f;
        }

        private void Update()
        {
            float dt = Time.deltaTime;
            if (!m_isPlaying)
            {
                m_particleLife = Math.Max(0f, m_particleLife - dt);
                return;
            }
            m_playTime += dt;
            bool emitting = m_looping || m_playTime < m_duration;
            if (emitting && m_emissionEnabled)
            {
                m_particleLife = m_startLifetime;
            }
            else
            {
                m_particleLife = Math.Max(0f, m_particleLife - dt);
            }
            if (!emitting && m_particleLife <= 0f)
            {
                m_isPlaying = false;
            }
        }
    }
}
