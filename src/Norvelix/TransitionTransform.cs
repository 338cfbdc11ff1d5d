using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    /// <summary>
    /// All transition concerning transform e.g. move, rotate, scale
    /// </summary>
    public class TransitionTransform : MonoBehaviour, ITransition
    {
        /// <summary>
        /// id for this transition
        /// </summary>
        public string m_transitionId;

        /// <summary>
        /// targeting object m_image.m_rectTransform
        /// </summary>
        public RectTransform m_rectTransform = null;

        /// <summary>
        /// Transition data for execution
        /// </summary>
        public List<TransitionTransformData> m_transformData = new List<TransitionTransformData>();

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
            // Entries are not chained; all of them start in this call on the same RectTransform.
            for(int i = 0;i < m_transformData.Count;++i)
            {
                // Within each entry, rotation starts before scale, and both run at the same time.
                if(m_transformData[i].m_hasRotation)
                    m_transitionUtil.SetRotation(m_rectTransform, m_transformData[i].m_rotation);

                if(m_transformData[i].m_hasScale)
                    m_transitionUtil.SetScale(m_rectTransform, m_transformData[i].m_scale);
            }
        }   

        public void Stop() 
        {
            m_transitionUtil.Stop(m_rectTransform);
        }

        public bool IsPlaying()
        {
            // Also true while a SetMove sequence from this util instance is running.
            return m_transitionUtil.IsPlaying(m_rectTransform);
        }
     
        /// <summary>
        /// Force to complete playing
        /// </summary>
        public void FastForward()
        {
            m_transitionUtil.SetComplete(m_rectTransform);
        }


    }
}
