/*
 * Drives the tweens of one UI image from a single TransitionData: Play hands the image and data to
 * a private TransitionUtil, and Stop, IsPlaying and FastForward ask the same helper about the
 * image and its RectTransform.
 */
using DG.Tweening;


using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    public class TransitionImage : MonoBehaviour, ITransition
    {
        /// <summary>
        /// Image Object.
        /// </summary>
        public Image m_image = null;

        /// <summary>
        /// Image transition data that will be executed
        /// </summary>
        public TransitionData m_transitionData;

        /// <summary>
        /// Uility class affecting transition
        /// </summary>
        private TransitionUtil m_transitionUtil = new TransitionUtil();

        //-----------------------------------------------
        // Monobehaviour Methods
        //-----------------------------------------------

        void Awake()
        {
            // Falls back to an Image on this same GameObject when none was assigned.
            if(null == m_image)
                m_image = GetComponent<Image>();
        }

        //-----------------------------------------------
        // ITransition Methods
        //-----------------------------------------------

        public string GetTransitionName()
        {
            // The name comes from the transition data, not from a field on this component.
            return m_transitionData.m_transitionId;
        }

        public void Play() 
        {
            m_transitionUtil.SetTransition(m_image, m_transitionData);
        }   

        public void Stop() 
        {
            m_transitionUtil.Stop(m_image);
        }

        public bool IsPlaying()
        {
            // True while the image or its RectTransform is tweening, or while the helper's
            // movement sequence has not completed.
            return m_transitionUtil.IsPlaying(m_image);
        }
     
        public void FastForward()
        {
            m_transitionUtil.SetComplete(m_image);
        }
    }
}
