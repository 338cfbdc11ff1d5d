// Plain stand-in for the Unity engine: AudioClip and AudioSource. Nothing is heard: a source only
// keeps time, playing its clip for the clip's length (for ever when looping), advanced in its
// Update while active and enabled.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A sound asset: a name and a length in seconds.</summary>
    public sealed class AudioClip : Object
    {
        private readonly float m_length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            m_length = Math.Max(0f, length);
        }

        public float length { get { return m_length; } }
    }

    /// <summary>Plays clips.</summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_clip;
        [SerializeField] private float m_volume = 1f;
        [SerializeField] private bool m_loop;
        [SerializeField] private bool m_mute;

        private bool m_playing;
        private float m_time;
        // Seconds left of each one-shot still sounding.
        private readonly List<float> m_oneShots = new List<float>();

        /// <summary>The clip Play plays.</summary>
        public AudioClip clip
        {
            get { return m_clip; }
            set { m_clip = value; }
        }

        /// <summary>Clamped to [0, 1].</summary>
        public float volume
        {
            get { return m_volume; }
            set { m_volume = Mathf.Clamp01(value); }
        }

        public bool loop
        {
            get { return m_loop; }
            set { m_loop = value; }
        }

        public bool mute
        {
            get { return m_mute; }
            set { m_mute = value; }
        }

        /// <summary>True while the clip or a one-shot plays.</summary>
        public bool isPlaying { get { return m_playing || m_oneShots.Count > 0; } }

        /// <summary>Plays the clip from its start; nothing without a clip or while inactive or disabled.</summary>
        public void Play()
        {
            if (null == m_clip || !isActiveAndEnabled)
            {
                return;
            }
            m_playing = true;
            m_time = 0f;
        }

        /// <summary>Stops the clip (one-shots play on).</summary>
        public void Stop()
        {
            m_playing = false;
            m_time = 0f;
        }

        /// <summary>Plays a clip once beside the source's own; nothing without a clip or while inactive or disabled.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (null == clip || !isActiveAndEnabled)
            {
                return;
            }
            m_oneShots.Add(clip.length);
        }

        private void OnDisable()
        {
            m_playing = false;
            m_time = 0f;
            m_oneShots.Clear();
        }

        private void Update()
        {
            float dt = Time.deltaTime;
            if (m_playing && null != m_clip)
            {
                m_time += dt;
                if (m_time >= m_clip.length)
                {
                    if (m_loop && m_clip.length > 0f)
                    {
                        m_time %= m_clip.length;
                    }
                    else
                    {
                        m_playing = false;
                        m_time = 0f;
                    }
                }
            }
            for (int i = m_oneShots.Count - 1; i >= 0; --i)
            {
                m_oneShots[i] -= dt;
                if (m_oneShots[i] <= 0f)
                {
                    m_oneShots.RemoveAt(i);
                }
            }
        }
    }
}
