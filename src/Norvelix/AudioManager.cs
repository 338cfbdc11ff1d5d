using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Plays the game's sound effects through the AudioSource on its object.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class AudioManager : MonoBehaviour, ISystem
    {
        #region Members
        private AudioSource m_sfxSource;
        #endregion

        #region ISystem
        public void InitSystem(GameEngine gameEngine)
        {
            m_sfxSource = GetComponent<AudioSource>();
        }

        public void StartSystem()
        {
        }

        public void OnChangeScene(int index)
        {
        }
        #endregion

        #region Access
        /// <summary>
        /// A missing clip plays nothing.
        /// </summary>
        public void PlaySfx(AudioClip clip)
        {
            if (null != clip)
            {
                m_sfxSource.PlayOneShot(clip);
            }
        }
        #endregion
    }
}
