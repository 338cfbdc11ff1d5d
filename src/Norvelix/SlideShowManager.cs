/*
 * Plays slides in sequence through a queue transition manager. Setup gathers an ITransitionable
 * from each slide object and queues "OnSlide" for each one. Each Update ticks the manager, and
 * whenever its transition count changes, it derives the current slide index and hides the slide
 * before it. It then tells listeners either the new slide index or, once only, that the show is
 * done.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    public class SlideShowManager : MonoBehaviour
    {
        #region Members
        public List<GameObject> m_slideObjects = new List<GameObject>();
        private List<ITransitionable> m_slides = new List<ITransitionable>();

        private ITransitionManager m_transitionManager = new TransitionManagerQueue();

        /// <summary>
        /// Starts at -1 so that the first Update always sees a change in the count.
        /// </summary>
        private int m_curTransition = -1;

        private bool m_hasFinished;

        private List<ISlideShowListener> m_slideListeners = new List<ISlideShowListener>();
        #endregion

        public void AddSlideShowListener(ISlideShowListener listener)
        {
            m_slideListeners.Add(listener);
        }

        /// <summary>
        /// Can be called again to requeue every slide. m_hasFinished is not reset, so the done
        /// notification still fires only once.
        /// </summary>
        public void Play()
        {
            for(int i = 0; i < m_slides.Count; i++)
            {
                m_transitionManager.AddTransition(m_slides[i], "OnSlide");
            }
        }

        public void Setup(GameEngine gameEngine)
        {
            for (int i = 0; i < m_slideObjects.Count; i++)
            {
                // An object lacking the component adds null to m_slides.
                m_slides.Add(m_slideObjects[i].GetComponent<ITransitionable>());
            }

            Play();
        }

        #region MONO
        void Update()
        {
            m_transitionManager.UpdateTransitions();
            if (m_curTransition != m_transitionManager.CountTransition())
            {
                m_curTransition = m_transitionManager.CountTransition();
                // hide the slide before the current one
                int curSlide = Mathf.Abs(m_curTransition - m_slideObjects.Count);
                // curSlide must stay below the slide count, so the last slide object is never
                // hidden here.
                if (curSlide > 0 && curSlide < m_slideObjects.Count)
                {
                    m_slideObjects[curSlide - 1].SetActive(false);
                }
                // Listeners receive curSlide unclamped; SlideShowText clamps it before use.
                if(m_transitionManager.IsPlaying())
                {
                    for(int i = 0; i < m_slideListeners.Count; i++)
                    {
                        m_slideListeners[i].OnNextSlideShow(curSlide);
                    }
                }else if(!m_hasFinished)
                {
                    m_hasFinished = true;
                    for (int i = 0; i < m_slideListeners.Count; i++)
                    {
                        m_slideListeners[i].OnDoneSlideShow();
                    }
                }
            }
        }
        #endregion
    }
}
