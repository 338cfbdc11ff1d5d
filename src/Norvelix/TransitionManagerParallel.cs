using System.Collections.Generic;

using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Transition maanger take transitionable as an input
    /// It manages transition to be processed simultaneously
    /// Parallel transition manager
    /// </summary>
    public class TransitionManagerParallel : ITransitionManager
    {
        /// <summary>
        /// list used to manages transition
        /// </summary>
        private List<TransitionTask> m_transitionLists = new List<TransitionTask>();
        
        //-----------------------------------------------
        // ITransitionManager Methods
        //-----------------------------------------------

        public void AddTransition(ITransitionable transitionable, string transitionId)
        {
            m_transitionLists.Add(new TransitionTask(transitionable, transitionId));
        }

        /// <summary>
        /// Processs task like transitionalbe
        /// </summary>
        public void UpdateTransitions()
        {
            // Walks backwards so RemoveAt does not shift entries that are still to be visited.
            for (int i = m_transitionLists.Count - 1; i >= 0; i--)
            {
                TransitionTask task = m_transitionLists[i];
                if (!task.m_isPlaying)
                {
                    // Each task spans at least two updates: one to start it and a later one to see
                    // it end. SetPlay is always called before WillPlay.
                    task.m_isPlaying = true;
                    task.m_transitionable.SetPlay(task.m_transitionId);
                    task.m_transitionable.WillPlay(task.m_transitionId);
                }
                else if (!task.m_transitionable.IsPlaying(task.m_transitionId))
                {
                    // DidPlay is sent once, just before the task leaves the list.
                    task.m_transitionable.DidPlay(task.m_transitionId);
                    m_transitionLists.RemoveAt(i);
                }
            }
        }

        public bool IsPlaying()
        {
            // Tasks that are added but not yet started also count.
            return m_transitionLists.Count > 0;
        }

        /// <summary>
        /// returns the number of transition playing
        /// </summary>
        /// <returns>the number of transition</returns>
        public int CountTransition()
        {
            return m_transitionLists.Count;
        }
    }
}
