using System.Collections.Generic;

using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Maps keys to ITransition components for one transitionable. The keys are what PlayTransition
    /// and IsPlaying look up.
    /// </summary>
    public class TransitionableController
    {
        /// <summary>
        /// transition id that will be appended
        /// </summary>
        public string m_transitionableId;

        /// <summary>
        /// flag to pryint that this transition is playing
        /// it will be true until clearing ITransition playing state
        /// </summary>
        public bool m_isPlaying = false;

        /// <summary>
        /// dictionary will be storing transition objects
        /// </summary>
        public Dictionary<string, ITransition> m_transitions = new Dictionary<string, ITransition>();

        /// <summary>
        /// ITransition has been started recently named lastPlayedTransition
        /// </summary>
        private ITransition m_lastPlayedTransition;

        /// <summary>
        /// This constructor will be used inside of SetPlay in class TransitionableController
        /// </summary>
        /// <param name="transitionableId">constructed transitionable id</param>
        public TransitionableController(string transitionableId)
        {
            m_transitionableId = transitionableId;
            m_isPlaying = false;
        }

        public ITransition GetLastPlayedTransition()
        {
            return m_lastPlayedTransition;
        }

        /// <summary>
        /// Add transition in the controlling dictionary list.
        /// </summary>
        /// <param name="key">representing which transition in this controller</param>
        /// <param name="transition">transition to be controlled</param>
        public void AddTransition(string key, ITransition transition)
        {
            // Dictionary.Add throws on a duplicate or null key, so each key can be added only
            // once.
            m_transitions.Add(key, transition);
        }

        /// <summary>
        /// Gets transition from the transition controlling dictionary
        /// </summary>
        /// <param name="transitionId">transition id to search</param>
        /// <returns>found transition object, null if not found</returns>
        public ITransition GetTransition(string transitionId)
        {
            // A null transitionId makes ContainsKey throw ArgumentNullException.
            if(m_transitions.ContainsKey(transitionId))
            {
                return m_transitions[transitionId];
            }

            return null;
        }

        /// <summary>
        /// Plays searched transition
        /// </summary>
        /// <param name="transitionId">transition id to search</param>
        /// <returns>found state of the transition in play, false if not found</returns>
        public bool PlayTransition(string transitionId)
        {
            ITransition transition = GetTransition(transitionId);
            if(transition != null)
            {
                // Never cleared, so after it finishes this still returns the transition last
                // started.
                m_lastPlayedTransition = transition;
                // Called even if the transition is already playing; each ITransition decides what
                // playing again does.
                transition.Play();
                return true;
            }

            return false;
        }

        /// <summary>
        /// returns the ITransition is playing at the time
        /// </summary>
        /// <returns>transitionId will be returned.
        /// It returns empty string if nothing is playing now.
        /// </returns>
        public string GetCurrentPlayingTransitionId()
        {
            // Dictionary order is not defined. When several transitions are playing, the key
            // returned can be any of them.
            foreach(KeyValuePair<string, ITransition> pair in m_transitions)
            {
                if(pair.Value.IsPlaying())
                {
                    return pair.Key;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Check if transition is playing
        /// </summary>
        /// <param name="transitionId">check id</param>
        /// <returns>flag tells if it is playing</returns>
        public bool IsPlaying(string transitionId)
        {
            if(m_transitions.ContainsKey(transitionId))
            {
                return m_transitions[transitionId].IsPlaying();
            }

            // An unknown id counts as not playing, the same result as a finished transition.
            return false;
        }

        /// <summary>
        /// Check if any transition is playing
        /// </summary>
        /// <returns>flag tells if playing</returns>
        public bool IsPlayingAny()
        {
            foreach (KeyValuePair<string, ITransition> pair in m_transitions)
            {
                if (pair.Value.IsPlaying())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
