/*
 * Tap-to-swap puzzle generator. Init collects the SwapUnit children unless m_swapUnits was filled
 * by hand, sets each one up with its list index, registers each unit as a solve condition with the
 * sibling IPuzzleChecker, and can shuffle the units at start. Each unit passes its taps to
 * ProcessTap, where they are gathered in a ToggleController. Once two units are held,
 * SwapController exchanges their data, the selection is cleared and the swap sound plays. Update
 * and busy queries are forwarded to the checker.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections.Generic;

namespace Norvelix
{
    [RequireComponent(typeof(PuzzleChecker))]
    public class PuzzleSwap : MonoBehaviour, IPuzzleGenerator
    {
        public PuzzleGeneratorData m_puzzleGeneratorData;
        public List<SwapUnit> m_swapUnits = new List<SwapUnit>();
        private SwapController m_swapController;
        private ToggleController m_toggleController;
        private IPuzzleChecker m_puzzleChecker;
        public bool m_randomizeAtStart;

        public SfxComponent m_sfxSwap;

        public PuzzleGeneratorData GetPuzzleGeneratorData()
        {
            return m_puzzleGeneratorData;
        }

        public void SetPuzzleGeneratorData(PuzzleGeneratorData data)
        {
            m_puzzleGeneratorData = data;
        }

        /// <summary>
        /// Init puzzle generator
        /// </summary>
        public void Init(PuzzleEntity puzzleEntity)
        {
            m_swapController = new SwapController();
            m_toggleController = new ToggleController();

            //if not set manually, get components from children.
            if(m_swapUnits.Count == 0)
            {
                m_swapUnits = new List<SwapUnit>(this.GetComponentsInChildren<SwapUnit>());
            }

            List<IPuzzleSolveCondition> solveConditions = new List<IPuzzleSolveCondition>();

            for (int i = 0; i < m_swapUnits.Count; ++i)
            {
                // Setup records each unit's index, position and rotation, and the shuffle below
                // exchanges exactly that data, so this loop must come first.
                m_swapUnits[i].Setup(this, i, puzzleEntity);
                solveConditions.Add(m_swapUnits[i]);
            }

            //if we chosen to be randomized, randomize it!
            if(m_randomizeAtStart)
            {
                for(int i = 0; i < m_swapUnits.Count; ++i)
                {
                    // Each unit is swapped with a unit chosen by GetRandomValue. For example, with
                    // i = 0 and idx = 2, unit 0 takes unit 2's index, position and rotation, and
                    // unit 2 takes unit 0's.
                    int idx = MathExtensions.GetRandomValue(0, m_swapUnits.Count, 1, false)[0];
                    m_swapController.SetSwap(m_swapUnits[i], m_swapUnits[idx]);
                }
            }

            m_puzzleChecker = GetComponent<IPuzzleChecker>();
            m_puzzleChecker.Setup(puzzleEntity, this, solveConditions);

            if(null != m_sfxSwap)
            {
                m_sfxSwap.Setup(puzzleEntity.GetGameStarter().GetGameEngine().GetSystem<AudioManager>());
            }
        }

        ///  <summary>
        /// To do anything after all generator is done initialized. Optional use.
        /// </summary>
        public void OnDoneInitAll()
        {
        }

        /// <summary>
        /// This to update the puzzle generator
        /// </summary>
        public void UpdatePuzzleGenerator()
        {
            m_puzzleChecker.UpdatePuzzleChecker();
        }

        public bool IsBusy()
        {
            return m_puzzleChecker.IsBusy();
        }

        /// <summary>
        /// Returns false only when the checker blocks play. Otherwise the tap is accepted, even
        /// when it only adds a unit to the selection.
        /// </summary>
        public bool ProcessTap(SwapUnit swapUnit)
        {
            if (!m_puzzleChecker.CanPlay())
                return false;

            m_toggleController.AddToggleable(swapUnit, true);
            var units = m_toggleController.GetToggleables();

            // The two held units are swapped and the selection is cleared, so the next tap starts
            // a new pair.
            if (units.Count > 1)
            {
                m_swapController.SetSwap(units[0] as SwapUnit, units[1] as SwapUnit);
                m_toggleController.Clear();

                if(null != m_sfxSwap)
                {
                    m_sfxSwap.Play();
                }
            }

            return true;
        }
    }
}
