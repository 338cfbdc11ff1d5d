/*
 * Puzzle generator for sliding-block puzzles. Init turns each GameObject in m_processorObjs into
 * an ISlideBlocksProcessor and sets it up with the puzzle entity. Each processor that is also an
 * IPuzzleSolveCondition is handed to the sibling IPuzzleChecker as a solve condition. After Init,
 * per-frame updates and busy queries go straight to that checker, so Init must run before
 * UpdatePuzzleGenerator or IsBusy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    [RequireComponent(typeof(PuzzleChecker))]
    public class PuzzleSlideBlocks : MonoBehaviour, IPuzzleGenerator
    {
        public PuzzleGeneratorData m_puzzleGeneratorData;
        public List<GameObject> m_processorObjs = new List<GameObject>();
        private List<ISlideBlocksProcessor> m_processors = new List<ISlideBlocksProcessor>();

        private IPuzzleChecker m_puzzleChecker;

        public PuzzleGeneratorData GetPuzzleGeneratorData()
        {
            return m_puzzleGeneratorData;
        }

        public void SetPuzzleGeneratorData(PuzzleGeneratorData data)
        {
            m_puzzleGeneratorData = data;
        }

        public void Init(PuzzleEntity puzzleEntity)
        {
            List<IPuzzleSolveCondition> solveConditions = new List<IPuzzleSolveCondition>();

            for (int i = 0; i < m_processorObjs.Count; ++i)
            {
                // Objects without an ISlideBlocksProcessor are skipped here, and the cast below
                // then yields null, so they add no solve condition either.
                var processor = m_processorObjs[i].GetComponent<ISlideBlocksProcessor>();
                if (processor != null)
                {
                    m_processors.Add(processor);
                    processor.Setup(puzzleEntity);
                }

                var condition = processor as IPuzzleSolveCondition;
                if(condition != null)
                {
                    solveConditions.Add(condition);
                }
            }

            // The checker is fetched only after every processor is set up, so its Setup receives
            // the complete condition list.
            m_puzzleChecker = GetComponent<IPuzzleChecker>();
            m_puzzleChecker.Setup(puzzleEntity, this, solveConditions);
        }

        public void OnDoneInitAll()
        {
        }

        public void UpdatePuzzleGenerator()
        {
            m_puzzleChecker.UpdatePuzzleChecker();
        }

        public bool IsBusy()
        {
            return m_puzzleChecker.IsBusy();
        }
    }
}
