/*
 * Swap puzzle whose win check works by groups rather than by each unit's own slot. Setup registers
 * this processor as a solve condition with the checker and gathers the ISwapUnit and
 * ISwapProcessorListener components from the configured objects. Process pairs two selected units
 * through a ToggleController, exchanges their data with SwapController and re-runs CheckWin.
 * CheckWin reports every unit's SwapCheckerData to the listeners and compares that data with
 * m_winCondition.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Norvelix
{
    /// <summary>
    /// Snapshot of one unit for the win check. Id is matched against a condition's Contents, Group
    /// selects which condition applies, and IdxInGroup is the position compared when m_orderByIdx
    /// is set.
    /// </summary>
    [System.Serializable]
    public class SwapCheckerData
    {
        public int Id;
        public int Group;
        public int IdxInGroup;

        public SwapCheckerData(int id, int grp, int idx)
        {
            Id = id;
            Group = grp;
            IdxInGroup = idx;
        }
    }

    public class SwapProcessor : MonoBehaviour, IPuzzleSolveCondition, ISwapProcessor
    {
        private IPuzzleChecker m_puzzleChecker;

        private SwapController m_swapController;
        private ToggleController m_toggleController;

        private bool m_hasSolved = false;

        public List<GameObject> m_swapObjects = new List<GameObject>();
        private List<ISwapUnit> m_swapUnits = new List<ISwapUnit>();

        public bool m_orderByIdx = false;
        public List<SwapWinCondition> m_winCondition = new List<SwapWinCondition>();

        public List<GameObject> m_swapProcessorListeners = new List<GameObject>();
        private List<ISwapProcessorListener> m_listeners = new List<ISwapProcessorListener>();

        public SfxComponent m_sfxSwap;

        public void Setup(IPuzzleChecker puzzleChecker, PuzzleEntity puzzleEnt)
        {
            m_puzzleChecker = puzzleChecker;
            m_puzzleChecker.AddSolveCondition(this);
            m_swapController = new SwapController();
            m_toggleController = new ToggleController();

            for (int i = 0; i < m_swapObjects.Count; ++i)
            {
                var swapUnit = m_swapObjects[i].GetComponent<ISwapUnit>();
                if(swapUnit != null)
                {
                    swapUnit.Setup(this);
                    m_swapUnits.Add(swapUnit);
                }
            }

            for (int i = 0; i < m_swapProcessorListeners.Count; ++i)
            {
                var listenerUnit = m_swapProcessorListeners[i].GetComponent<ISwapProcessorListener>();
                if (listenerUnit != null)
                {
                    m_listeners.Add(listenerUnit);
                }
            }

            if(null != m_sfxSwap)
            {
                m_sfxSwap.Setup(puzzleEnt.GetGameStarter().GetGameEngine().GetSystem<AudioManager>());
            }
        }

        /// <summary>
        /// The caller picks T, which must match the ISwappablePuzzleUnit&lt;T&gt; that the units
        /// implement for the as-casts below to succeed.
        /// </summary>
        public bool Process<T>(ISwapUnit unit)
        {
            if (!m_puzzleChecker.CanPlay())
                return false;
            
            m_toggleController.AddToggleable(unit, true);
            var units = m_toggleController.GetToggleables();

            if(units.Count > 1)
            {
                m_swapController.SetSwap(units[0] as ISwappablePuzzleUnit<T>, units[1] as ISwappablePuzzleUnit<T>);
                m_toggleController.Clear();

                // The win state is recomputed only after a completed swap; a lone selection leaves
                // it unchanged.
                m_hasSolved = CheckWin();

                if(null != m_sfxSwap)
                {
                    m_sfxSwap.Play();
                }
            }

            return true;
        }

        public bool HasSolved()
        {
            return m_hasSolved; 
        }

        public void SetSolved()
        {
            m_hasSolved = true;
        }

        private bool CheckWin()
        {
            List<SwapCheckerData> swapCheckerDatas = new List<SwapCheckerData>();
            for(int i = 0; i < m_swapUnits.Count; ++i)
            {
                swapCheckerDatas.Add(m_swapUnits[i].GetSwapCheckerData());
            }

            //update each listener
            foreach (var listener in m_listeners)
            {
                // Listeners receive the snapshot on every check, whether or not it wins.
                listener.OnUpdateSwap(swapCheckerDatas);
            }

            //check data per group defined
            for (int groupIdx = 0; groupIdx < m_winCondition.Count; ++groupIdx)
            {
                //fetch all data of that said group
                var curData = swapCheckerDatas.FindAll(x => x.Group == groupIdx);

                //check all data is correct
                for(int insideIdx = 0; insideIdx < m_winCondition[groupIdx].Contents.Count; ++insideIdx)
                {
                    print(insideIdx);
                    //find all array that equal to current data to inside group
                    var foundData = m_orderByIdx ? 
                        curData.Find(x => x.Id == m_winCondition[groupIdx].Contents[insideIdx] && x.IdxInGroup == insideIdx) :
                        curData.Find(x => x.Id == m_winCondition[groupIdx].Contents[insideIdx]);

                    //at least one data in that data has been not found, that means its wrong
                    if (foundData == null)
                    {
                        return false;
                    }

                    print(foundData.Id);
                    // Each match is removed, so a repeated Id needs its own unit. For example,
                    // Contents [5, 5] in group 0 needs two units with Id 5 and Group 0, and with
                    // m_orderByIdx one must have IdxInGroup 0 and the other IdxInGroup 1. Units of
                    // a group that are not named in Contents do not affect the result.
                    curData.Remove(foundData);
                }
            }

            // Reached when every listed Id was found in every group; with no win conditions it is
            // reached straight away.
            return true;
        }
    }
}
