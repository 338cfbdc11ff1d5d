/*
 * Generator that leaves all swap logic to the SwapProcessor components in m_processors. The
 * sibling IPuzzleChecker is set up with an empty condition list, and each processor then registers
 * itself as a condition during its own Setup. Update and busy queries are forwarded to the
 * checker.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections.Generic;

namespace Norvelix
{
    [RequireComponent(typeof(PuzzleChecker))]
    public class PuzzleUnorderedSwap : MonoBehaviour, IPuzzleGenerator
    {
        public PuzzleGeneratorData m_puzzleGeneratorData;
        private IPuzzleChecker m_puzzleChecker;

        public List<SwapProcessor> m_processors = new List<SwapProcessor>();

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
            m_puzzleChecker = GetComponent<IPuzzleChecker>();
            // The checker is set up before the processors because each processor's Setup calls
            // AddSolveCondition on it.
            m_puzzleChecker.Setup(puzzleEntity, this, new List<IPuzzleSolveCondition>());

            for (int i = 0; i < m_processors.Count; ++i)
            {
                m_processors[i].Setup(m_puzzleChecker, puzzleEntity);
            }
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
