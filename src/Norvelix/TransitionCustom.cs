using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    /// <summary>
    /// Custom output component for transiiton.
    /// This has multiple outputs inside.
    /// </summary>
    public class TransitionCustom : MonoBehaviour, ITransition
    {
        /// <summary>
        /// id of this transition
        /// </summary>
        public string m_transitionId;

        /// <summary>
        /// components used as transitions
        /// </summary>
        public List<Component> m_transitionObjects = new List<Component>();
        
        /// <summary>
        /// components which implements ITransition interface
        /// </summary>
        private List<ITransition> m_transitions = new List<ITransition>();

        //-----------------------------------------------
        // MonobehaviourMethods
        //-----------------------------------------------

        private void Awake()
        {
            // transition only has ITransiton conformed component
            for(int i = 0;i < m_transitionObjects.Count;++i)
            {
                // Components that do not implement ITransition are skipped, so such an entry in
                // the list does nothing.
                ITransition transition = m_transitionObjects[i] as ITransition;
                if(transition == null)
                    continue;
                
                // The list is built once in Awake. Components added to m_transitionObjects later
                // are never played.
                m_transitions.Add(transition);
            }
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
            // play whole transitions
            for(int i = 0;i < m_transitions.Count;++i)
            {
                // All children start in this one call, so they run side by side rather than one
                // after another.
                m_transitions[i].Play();
            }
        }   

        public void Stop() 
        {
            // stop whole transitions
            for(int i = 0;i < m_transitions.Count;++i)
            {
                m_transitions[i].Stop();
            }
        }

        public bool IsPlaying()
        {
            bool isPlaying = false;

            // return either of them is playing
            for(int i = 0;i < m_transitions.Count;++i)
            {
                // Stops at the first running child. The group counts as playing until every child
                // ends, and an empty group never reports playing.
                if(m_transitions[i].IsPlaying())
                {
                    isPlaying = true;
                    break;
                }
            }

            return isPlaying;
        }
     
        /// <summary>
        /// Force to complete playing
        /// </summary>
        public void FastForward()
        {
            for(int i = 0;i < m_transitions.Count;++i)
            {
                m_transitions[i].FastForward();
            }
        }
    }
}
