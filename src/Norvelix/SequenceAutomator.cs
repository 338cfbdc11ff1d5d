using UnityEngine;
using System.Collections.Generic;

namespace Norvelix
{
    /// <summary>
    /// Shows a batch on the units one by one, m_interval seconds apart, and refuses play until
    /// one interval after the last unit was shown.
    /// </summary>
    public class SequenceAutomator : MonoBehaviour, IPuzzlePlayabilityCondition
    {
        [Tooltip("seconds between two shown units, and before the first one")]
        public float m_interval = 0.6f;

        private List<SequenceUnit> m_units = new List<SequenceUnit>();
        private Queue<int> m_pendingSequences = new Queue<int>();
        private float m_timer = 0f;
        private bool m_isAutomating = false;

        /// <summary>
        /// The units are indexed by their position in the list, as the processor indexes them.
        /// </summary>
        public void Setup(List<SequenceUnit> units, PuzzleEntity puzzleEntity)
        {
            m_units = new List<SequenceUnit>(units);
        }

        #region IPuzzlePlayabilityCondition implementation

        public bool CanPlayPuzzle()
        {
            return !m_isAutomating;
        }

        #endregion

        /// <summary>
        /// Starts showing the given unit indices; a demonstration still running starts over.
        /// Indices with no unit are skipped.
        /// </summary>
        public void AutomateSequence(List<int> sequences)
        {
            m_pendingSequences = new Queue<int>(sequences);
            m_timer = m_interval;
            m_isAutomating = true;
        }

        private void Update()
        {
            if (!m_isAutomating)
            {
                return;
            }

            m_timer -= Time.deltaTime;
            if (m_timer > 0f)
            {
                return;
            }

            if (m_pendingSequences.Count == 0)
            {
                m_isAutomating = false;
                return;
            }

            var idx = m_pendingSequences.Dequeue();
            if (idx >= 0 && idx < m_units.Count && null != m_units[idx])
            {
                m_units[idx].Highlight();
            }

            m_timer = m_interval;
        }
    }
}
