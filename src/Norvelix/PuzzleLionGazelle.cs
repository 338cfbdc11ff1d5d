using UnityEngine;
using System.Collections.Generic;

namespace Norvelix
{
    /// <summary>
    /// River crossing puzzle: units are dragged onto the raft and a tap on the raft takes them
    /// across. Whenever the raft lands and, on either bank, the lions there outnumber the gazelles
    /// there, raft and units go back to the start. Solved once every unit is on the far bank.
    /// </summary>
    [RequireComponent(typeof(PuzzleChecker))]
    public class PuzzleLionGazelle : MonoBehaviour, IPuzzleGenerator
    {
        /// <summary>
        /// Values of LionGazelleUnit.m_unitType. Units of any other type are never counted.
        /// </summary>
        public const int UNIT_TYPE_LION = 0;
        public const int UNIT_TYPE_GAZELLE = 1;

        /// <summary>
        /// LionGazelleData.OffsetPos of each bank.
        /// </summary>
        private const int START_BANK = 1;
        private const int FAR_BANK = -1;

        public PuzzleGeneratorData m_puzzleGeneratorData;
        public LionGazelleRaft m_raft;
        public List<LionGazelleUnit> m_units = new List<LionGazelleUnit>();

        private IPuzzleChecker m_puzzleChecker;
        private List<DraggableObject> m_draggables = new List<DraggableObject>();

        public LionGazelleRaft Raft
        {
            get { return m_raft; }
        }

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
        /// Raft and units are taken from the children when not assigned. Every unit is a solve
        /// condition and gets a DraggableObject when it has none, as its drag input.
        /// </summary>
        public void Init(PuzzleEntity puzzleEntity)
        {
            if (null == m_raft)
            {
                var rafts = GetComponentsInChildren<LionGazelleRaft>(true);
                if (rafts.Length > 0)
                {
                    m_raft = rafts[0];
                }
            }

            if (m_units.Count == 0)
            {
                m_units = new List<LionGazelleUnit>(GetComponentsInChildren<LionGazelleUnit>(true));
            }

            List<IPuzzleSolveCondition> solveConditions = new List<IPuzzleSolveCondition>();
            for (int i = 0; i < m_units.Count; i++)
            {
                solveConditions.Add(m_units[i]);
            }

            m_puzzleChecker = GetComponent<IPuzzleChecker>();
            m_puzzleChecker.Setup(puzzleEntity, this, solveConditions);

            // The raft adds itself to the checker as a playability condition.
            m_raft.Setup(this, m_puzzleChecker, puzzleEntity);

            m_draggables.Clear();
            for (int i = 0; i < m_units.Count; i++)
            {
                m_units[i].Setup(this, puzzleEntity);

                var draggable = m_units[i].GetComponent<DraggableObject>();
                if (null == draggable)
                {
                    draggable = m_units[i].gameObject.AddComponent<DraggableObject>();
                }
                m_draggables.Add(draggable);
            }
        }

        public void OnDoneInitAll()
        {
        }

        /// <summary>
        /// Units can only be dragged while the puzzle can be played, so no passenger leaves the
        /// raft while it sails.
        /// </summary>
        public void UpdatePuzzleGenerator()
        {
            m_puzzleChecker.UpdatePuzzleChecker();

            var canPlay = m_puzzleChecker.CanPlay();
            for (int i = 0; i < m_draggables.Count; i++)
            {
                if (null != m_draggables[i])
                {
                    m_draggables[i].enabled = canPlay;
                }
            }
        }

        public bool IsBusy()
        {
            return m_puzzleChecker.IsBusy();
        }

        #endregion

        /// <summary>
        /// Called by the raft once it lands, after its passengers got off. Lions outnumber the
        /// gazelles of a bank only when at least one gazelle is there.
        /// </summary>
        public void CheckShouldReset()
        {
            if (HasLionsOutnumbered(START_BANK) || HasLionsOutnumbered(FAR_BANK))
            {
                ResetPuzzle();
            }
        }

        private bool HasLionsOutnumbered(int bank)
        {
            int lions = 0;
            int gazelles = 0;

            for (int i = 0; i < m_units.Count; i++)
            {
                if (m_units[i].CommonData.OffsetPos != bank)
                {
                    continue;
                }

                if (m_units[i].m_unitType == UNIT_TYPE_LION)
                {
                    lions++;
                }
                else if (m_units[i].m_unitType == UNIT_TYPE_GAZELLE)
                {
                    gazelles++;
                }
            }

            return gazelles > 0 && lions > gazelles;
        }

        /// <summary>
        /// Raft and units go back to the start bank, and nobody stays aboard.
        /// </summary>
        private void ResetPuzzle()
        {
            m_raft.Reset();

            for (int i = 0; i < m_units.Count; i++)
            {
                m_raft.RemovePassenger(m_units[i]);
                m_units[i].Reset();
            }
        }
    }
}
