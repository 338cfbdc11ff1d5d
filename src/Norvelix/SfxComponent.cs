using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// One sound effect of a game object, played through the AudioManager given in Setup.
    /// </summary>
    public class SfxComponent : MonoBehaviour
    {
        public AudioClip m_clip;
        private AudioManager m_audioManager;

        public void Setup(AudioManager audioManager)
        {
            m_audioManager = audioManager;
        }

        /// <summary>
        /// Plays nothing before Setup.
        /// </summary>
        public void Play()
        {
            if (null != m_audioManager)
            {
                m_audioManager.PlaySfx(m_clip);
            }
        }
    }
}
