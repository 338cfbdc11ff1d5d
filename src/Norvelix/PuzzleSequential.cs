using UnityEngine;
using System.Collections.Generic;

namespace Norvelix
{
    /// <summary>
    /// Sequence puzzle ("watch, then repeat"): sets up its SequentialProcessors, each a solve
    /// condition. A processor with a SequenceAutomator shows its current batch once the puzzle can
    /// be played, again after a wrong press and for each following batch.
    /// </summary>
    [RequireComponent(typeof(PuzzleChecker))]
    public class PuzzleSequential : MonoBehaviour, IPuzzleGenerator
    {
        public PuzzleGeneratorData m_puzzleGeneratorData;
        private IPuzzleChecker m_puzzleChecker;

        public List<SequentialProcessor> m_processors = new List<SequentialProcessor>();
        private List<SequenceReplayListener> m_replayListeners = new List<SequenceReplayListener>();

        #region IPuzzleGenerator implementation

        public PuzzleGeneratorData GetPuzzleGeneratorData()
        {
            return m_puzzleGeneratorData;
        }

        public void SetPuzzleGeneratorData(PuzzleGeneratorData data)
        {
            m_puzzleGeneratorData = data;
        }

        /// <summary>
        /// The processors are taken from the children when not assigned.
        /// </summary>
        public void Init(PuzzleEntity puzzleEntity)
        {
            if (m_processors.Count == 0)
            {
                m_processors = new List<SequentialProcessor>(GetComponentsInChildren<SequentialProcessor>(true));
            }

            List<IPuzzleSolveCondition> solveConditions = new List<IPuzzleSolveCondition>();
            for (int i = 0; i < m_processors.Count; ++i)
            {
                solveConditions.Add(m_processors[i]);
            }

            // The checker must exist before the processors, which add their automators to it.
            m_puzzleChecker = GetComponent<IPuzzleChecker>();
            m_puzzleChecker.Setup(puzzleEntity, this, solveConditions);

            m_replayListeners.Clear();
            for (int i = 0; i < m_processors.Count; ++i)
            {
                var listener = new SequenceReplayListener(m_processors[i]);
                m_replayListeners.Add(listener);
                m_processors[i].Setup(m_puzzleChecker, puzzleEntity, listener);
            }
        }

        public void OnDoneInitAll()
        {
        }

        /// <summary>
        /// A shown batch refuses play, so the processors' batches are shown one after another.
        /// </summary>
        public void UpdatePuzzleGenerator()
        {
            m_puzzleChecker.UpdatePuzzleChecker();

            for (int i = 0; i < m_replayListeners.Count; ++i)
            {
                m_replayListeners[i].UpdateReplay(m_puzzleChecker);
            }
        }

        public bool IsBusy()
        {
            return m_puzzleChecker.IsBusy();
        }

        #endregion
    }
}
