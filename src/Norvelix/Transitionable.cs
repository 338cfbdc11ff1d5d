using System.Collections.Generic;

using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Leaf transitionable: plays the ITransition components given to it, each under its own
    /// transition name, through a TransitionableController.
    /// </summary>
    public class Transitionable : MonoBehaviour, ITransitionable
    {
        /// <summary>
        /// id of this transitionable
        /// </summary>
        public string m_transitionableId;

        /// <summary>
        /// components used as transitions
        /// Interface ITransition is needed.
        /// </summary>
        public List<Component> m_transitionObjects = new List<Component>();

        /// <summary>
        /// controller of the transitions, built on first use
        /// </summary>
        private TransitionableController m_controller;

        /// <summary>
        /// Built on first use rather than in Awake, so a transitionable that has not been
        /// activated yet can already be asked and played.
        /// </summary>
        private TransitionableController GetController()
        {
            if (null == m_controller)
            {
                m_controller = new TransitionableController(m_transitionableId);
                for (int i = 0; i < m_transitionObjects.Count; ++i)
                {
                    ITransition transition = m_transitionObjects[i] as ITransition;
                    if (null == transition)
                        continue;

                    m_controller.AddTransition(transition.GetTransitionName(), transition);
                }
            }

            return m_controller;
        }

        #region ITransitionable
        public string GetId()
        {
            return m_transitionableId;
        }

        /// <summary>
        /// The object is activated before the transition starts. An unknown id plays nothing.
        /// </summary>
        public void SetPlay(string transitionId)
        {
            gameObject.SetActive(true);
            GetController().PlayTransition(transitionId);
        }

        public bool IsPlaying(string transitionId)
        {
            return GetController().IsPlaying(transitionId);
        }

        public bool IsPlayingAny()
        {
            return GetController().IsPlayingAny();
        }

        public void WillPlay(string transitionId)
        {
        }

        public void DidPlay(string transitionId)
        {
        }
        #endregion
    }
}
