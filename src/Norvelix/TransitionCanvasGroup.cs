using DG.Tweening;


using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    /// <summary>
    /// Flat image output for transition
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class TransitionCanvasGroup : MonoBehaviour, ITransition
    {
        /// <summary>
        /// id for this transition
        /// </summary>
        public string m_transitionId;

        /// <summary>
        /// CanvasGroup used to change value recursively.
        /// </summary>
        public CanvasGroup m_canvasGroup = null;

        /// <summary>
        /// Fade data that to be processed
        /// </summary>
        public FadeData m_fadeData;

        /// <summary>
        /// Uility class affecting transition
        /// </summary>
        private TransitionUtil m_transitionUtil = new TransitionUtil();

        //-----------------------------------------------
        // ITransition Interface Methods
        //-----------------------------------------------

        public string GetTransitionName()
        {
            return m_transitionId;
        }

        public void Play() 
        {
            // SetFade first snaps alpha to the opposite end and sets input flags, then tweens. For
            // example, a target of 1 starts from 0 and is interactive at once.
            m_transitionUtil.SetFade(m_canvasGroup, m_fadeData);
        }   

        public void Stop() 
        {
            // DOKill leaves alpha wherever the tween stopped. FastForward jumps to the end value
            // instead.
            m_canvasGroup.DOKill();
        }

        public bool IsPlaying()
        {
            // Playing state comes from DOTween tweens on the group; nothing is tracked here.
            return m_canvasGroup.IsTweening();
        }
     
        /// <summary>
        /// Force to complete playing
        /// </summary>
        public void FastForward()
        {
            m_canvasGroup.DOComplete();        
        }
    }
}
