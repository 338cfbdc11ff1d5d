using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Transition will be processed one after other with old library transition.
    /// It uses queue for playing transtions
    /// </summary>
    public class TransitionManagerQueue : ITransitionManager
    {
        /// <summary>
        /// queue for transition tasks
        /// </summary>
        private Queue<TransitionTask> m_transitionQueues = new Queue<TransitionTask>();
        
        //-----------------------------------------------
        // ITransitionManager Methods
        //-----------------------------------------------

        public void AddTransition(ITransitionable transitionable, string transitionId)
        {
            m_transitionQueues.Enqueue(new TransitionTask(transitionable, transitionId));
        }

        /// <summary>
        /// Processs task like transitionalbe
        /// </summary>
        public void UpdateTransitions()
        {
            // Only the head task is touched per update, so tasks run strictly in the order they
            // were added.
            if(m_transitionQueues.Count > 0)
            {
                TransitionTask task = m_transitionQueues.Peek();
                // Start and finish happen on separate updates, so the next task starts one update
                // after the previous one is dequeued.
                if (!task.m_isPlaying)
                {
                    task.m_isPlaying = true;
                    task.m_transitionable.SetPlay(task.m_transitionId);
                    task.m_transitionable.WillPlay(task.m_transitionId);
                }
                else if (!task.m_transitionable.IsPlaying(task.m_transitionId))
                {
                    task.m_transitionable.DidPlay(task.m_transitionId);
                    // Removed only after DidPlay. A head task that never stops playing holds back
                    // every task behind it.
                    m_transitionQueues.Dequeue();
                }
            }
        }

        public bool IsPlaying()
        {
            // Waiting tasks count as well, not just the head.
            return m_transitionQueues.Count > 0;
        }

        /// <summary>
        /// returns the number of transition playing
        /// </summary>
        /// <returns>the number of transition</returns>
        public int CountTransition()
        {
            return m_transitionQueues.Count;
        }
    }
}
