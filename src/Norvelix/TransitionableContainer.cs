using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    /// <summary>
    /// A container element that attach several component
    /// </summary>
    public class TransitionableContainer : MonoBehaviour, ITransitionable
    {
        /// <summary>
        /// Game objects that are transitionable
        /// Interface ITransitionable is needed.
        /// </summary>
        public List<GameObject> m_transitionableObjects = new List<GameObject>();
        
        /// <summary>
        /// Component list found in the game object list
        /// </summary>
        private List<ITransitionable> m_transitionables = new List<ITransitionable>();

        //-----------------------------------------------
        // Monobehaviour Methods
        //-----------------------------------------------

        void Awake()
        {
            for(int i = 0;i < m_transitionableObjects.Count;++i)
            {
                // Takes the first component that implements ITransitionable. Objects without one
                // are skipped.
                ITransitionable transitionable = m_transitionableObjects[i].GetComponent<ITransitionable>();
                if(null == transitionable)
                    continue;
                
                m_transitionables.Add(transitionable);
            }
        }

        /// <summary>
        /// add element in the controlling list
        /// </summary>
        /// <param name="transitionable">added element</param>
        public void AddTransitionable(ITransitionable transitionable)
        {
            // Prevents duplicates, so each child gets SetPlay, WillPlay and DidPlay once per call.
            if(!m_transitionables.Contains(transitionable))
            {
                m_transitionables.Add(transitionable);
            }
        }

        /// <summary>
        /// remove element in the controlling list
        /// </summary>
        /// <param name="transitionable">removed element</param>
        public bool RemoveTransitionable(ITransitionable transitionable)
        {
            // Returns false when the element was not in the list.
            return m_transitionables.Remove(transitionable);
        }

        //-----------------------------------------------
        // ITransitionable Interface Methods
        //-----------------------------------------------
        
        public string GetId()
        {
            // The container has no id of its own.
            return string.Empty;
        }
        
        public void SetPlay(string transitionId)
        {
            // If the container starts inactive, its Awake has not run yet. Activating it here runs
            // Awake and fills the list before the loop below.
            gameObject.SetActive(true);
            for(int i = 0; i < m_transitionables.Count;++i)
            {
                m_transitionables[i].SetPlay(transitionId);
            }
        }

        /// <summary>
        /// Check if transition is playing
        /// </summary>
        /// <param name="transitionId">check id</param>
        /// <returns>flag tells if it is playing</returns>
        public bool IsPlaying(string transitionId)
        {
            bool isPlaying = false;
            for(int i = 0; i < m_transitionables.Count;++i)
            {
                // True if any child is playing this id. An empty list gives false.
                if(m_transitionables[i].IsPlaying(transitionId))
                {
                    isPlaying = true;
                    break;
                }
            }

            return isPlaying;
        }

        /// <summary>
        /// Check if any transition is playing
        /// </summary>
        /// <returns>flag tells if playing</returns>
        public bool IsPlayingAny()
        {
            bool isPlaying = false;
            for(int i = 0;i < m_transitionables.Count;++i)
            {
                if(m_transitionables[i].IsPlayingAny())
                {
                    isPlaying = true;
                    break;
                }
            }

            return isPlaying;
        }
        
        public void WillPlay(string transitionId)
        {
            for(int i = 0;i < m_transitionables.Count;++i)
            {
                // Forwarded to the children in list order.
                m_transitionables[i].WillPlay(transitionId);
            }
        }

        public void DidPlay(string transitionId)
        {
            for(int i = 0;i < m_transitionables.Count;++i)
            {
                // Forwarded in list order, the same order as WillPlay.
                m_transitionables[i].DidPlay(transitionId);
            }
        }
    }
}
