using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    /// <summary>
    /// An animator used as an output for transition
    /// </summary>
    public class TransitionAnimator : MonoBehaviour, ITransition
    {
        /// <summary>
        /// id of this transition
        /// </summary>
        public string m_transitionId;

        /// <summary>
        /// animator
        /// </summary>
        public Animator m_animator = null;

        // flag for playing animator
        private bool m_isPlaying = false;

        //-----------------------------------------------
        // ITransition Interface Methods
        //-----------------------------------------------

        public string GetTransitionName()
        {
            return m_transitionId;
        }

        public void Play() 
        {
            // The transition id is also the Animator trigger name, so the controller needs a
            // trigger parameter spelled exactly like m_transitionId.
            m_animator.SetTrigger(m_transitionId);
            // Stays true until Update sees the animation finish.
            m_isPlaying = true;
        }   

        public void Stop() 
        {
        }

        public bool IsPlaying()
        {
            return m_isPlaying;
        }
     
        public void FastForward()
        {

        }

        //-----------------------------------------------
        // MonoBehaviour Methods
        //-----------------------------------------------

        void Update()
        {
            // Polled every frame with the same id, so the trigger and the finished-animation check
            // share one name.
            if (m_animator.HasFinishedPlayingAnim(m_transitionId))
            {
                m_isPlaying = false;
            }
        }
        
    }
}
