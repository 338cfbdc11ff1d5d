using DG.Tweening;


using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    public class TransitionShake : MonoBehaviour, ITransition
    {
        /// <summary>
        /// id for this transition
        /// </summary>
        public string m_transitionId;

        /// <summary>
        /// shakingdata for this
        /// </summary>
        public ShakeRotationData m_shake;

        /// <summary>
        /// representing object for shaking
        /// </summary>
        public RectTransform m_rectTransform = null;

        /// <summary>
        /// shaking target
        /// </summary>
        /// <param name="rectTransform">representing object for shaking</param>
        /// <param name="shakeData">shaking condition</param>
        public void SetShake(RectTransform rectTransform, ShakeRotationData shakeData)
        {            
            // Punches z only, swinging by up to m_strength degrees and settling back. Loop count
            // and type come from the data; in DOTween, -1 loops forever, which keeps IsPlaying
            // true.
            rectTransform
            .DOPunchRotation(new Vector3(0f, 0f, shakeData.m_strength), shakeData.m_tween.m_duration, shakeData.m_vibrato)
            .SetDelay(shakeData.m_tween.m_delay)
            .SetEase(shakeData.m_tween.m_easeType)
            .SetLoops(shakeData.m_tween.m_loop.m_loopCount, shakeData.m_tween.m_loop.m_loopType);
        }

        //-----------------------------------------------
        // ITransition Interface Methods
        //-----------------------------------------------

        public string GetTransitionName()
        {
            return m_transitionId;
        }

        public void Play() 
        {
            // Each Play adds a new punch tween without killing one that is already running.
            SetShake(m_rectTransform, m_shake);
        }   

        public void Stop() 
        {
            m_rectTransform.DOKill();
        }

        public bool IsPlaying()
        {
            // True for any tween on this RectTransform, including tweens started by other
            // components.
            return m_rectTransform.IsTweening();
        }
     
        /// <summary>
        /// Force to complete playing
        /// </summary>
        public void FastForward()
        {
            m_rectTransform.DOComplete();        
        }
    }
}
