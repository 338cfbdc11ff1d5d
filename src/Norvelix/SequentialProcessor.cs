/*
 * Solve condition for puzzles where units must be pressed in set sequences that are grouped into
 * batches. Setup builds a BatchSequenceLogic from m_batchSequences and wires each SequenceUnit
 * back to this processor; the units are taken from the children if none are listed. It can also
 * hook a SequenceAutomator in as a playability condition. Process matches each pressed unit's
 * index against the current batch and steps through the batches, and it reports every result to
 * the listener.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

namespace Norvelix
{
    public class SequentialProcessor : MonoBehaviour, IPuzzleSolveCondition, ISequentialProcessor
    {
        public List<SequenceUnit> m_sequenceUnits = new List<SequenceUnit>();

        public List<BatchSequenceData> m_batchSequences = new List<BatchSequenceData>();
        private BatchSequenceLogic m_batchSequenceLogic;

        private ISequentialProcessorListener m_listener;

        private IPuzzleChecker m_puzzleChecker;
        private PuzzleEntity m_puzzleEntity;
        private bool m_hasSolved = false;

        public SequenceAutomator m_sequenceAutomator;

        public bool HasSolved()
        {
            return m_hasSolved;
        }

        public void SetSolved()
        {
            m_hasSolved = true;
        }

        private void InitSequenceUnits()
        {
            if(m_sequenceUnits.Count == 0)
            {
                m_sequenceUnits = new List<SequenceUnit>(this.GetComponentsInChildren<SequenceUnit>());
            }

            for(int i = 0; i < m_sequenceUnits.Count; ++i)
            {
                // Each unit receives its list position as the index that Process later matches
                // against the batch sequence.
                m_sequenceUnits[i].Setup(this, i, m_puzzleEntity);
            }
        }

        private void InitSequenceLogic()
        {
            m_batchSequenceLogic = new BatchSequenceLogic();

            //add all batch
            for (int i = 0; i < m_batchSequences.Count; ++i)
            {
                m_batchSequenceLogic.AddBatch(m_batchSequences[i]);
            }

            //only one batch? lets initialize it
            if (m_batchSequences.Count == 1)
            {
                m_batchSequenceLogic.QueueCurrentBatch();
            }
        }

        public void Setup(IPuzzleChecker puzzleChecker, PuzzleEntity puzzleEntity, ISequentialProcessorListener listener = null)
        {
            m_puzzleChecker = puzzleChecker;
            m_puzzleEntity = puzzleEntity;
            m_listener = listener;

            InitSequenceLogic();
            InitSequenceUnits();

            // The automator is given m_sequenceUnits, so InitSequenceUnits must run first to fill
            // that list when it was left empty.
            if(null != m_sequenceAutomator)
            {
                m_sequenceAutomator.Setup(m_sequenceUnits, puzzleEntity);
                m_puzzleChecker.AddPlayabilityCondition(m_sequenceAutomator);
            }
        }

        public void RestartPuzzle()
        {
            // Ignored while play is blocked. Otherwise the solved flag is cleared and the current
            // batch restarts.
            if (m_puzzleChecker.CanPlay())
            {
                m_hasSolved = false;
                m_batchSequenceLogic.RestartBatch();
            }
        }

        public bool Process(ISequencePuzzleUnit sequenceUnit)
        {
            //cannot play? nothing to do
            if (!m_puzzleChecker.CanPlay())
                return false;

            int index = sequenceUnit.GetIndex();

            //check if current press is in current batch sequence
            int result = m_batchSequenceLogic.IsMatchCurrentBatchSequence(index);
            // Stays false unless this press completes a batch and SetNextBatch reports a following
            // one. For example, with two batches, completing the first sets hasNext to true and
            // queues the second; completing the second leaves hasNext false and marks the puzzle
            // solved.
            bool hasNext = false;

            // A fully matched batch moves on to the next one; any other result is only passed on
            // to the listener.
            if (result == BatchSequenceLogic.RESULT_BATCH_COMPLETE)
            {
                //set up the next batch if you matched all the sequence
                hasNext = m_batchSequenceLogic.SetNextBatch();

                //there is no more batch! kinda WIN!
                if (hasNext)
                {
                    m_batchSequenceLogic.QueueCurrentBatch();
                }
                else
                {
                    m_hasSolved = true;
                }
            }

            //inform the listener that you process some logic
            if (m_listener != null)
            {
                m_listener.OnProcessSequential(new SequentialProcessorEvent(result, hasNext));
            }
            
            return true;
        }

        /// <summary>
        /// automate the puzzle!
        /// </summary>
        public void AutomateSequence()
        {
            // Does nothing without an automator or while play is blocked. The current batch is
            // queued again before its sequences are handed to the automator.
            if(null != m_sequenceAutomator && m_puzzleChecker.CanPlay())
            {
                m_batchSequenceLogic.QueueCurrentBatch();
                m_sequenceAutomator.AutomateSequence(m_batchSequenceLogic.GetCurrentBatchSequences());
            }
        }
    }
}
