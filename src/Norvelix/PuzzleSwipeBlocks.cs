/*
 * Runs a sliding-block puzzle. Init collects the swipe units from the listed objects, hands the
 * ones that are also solve conditions to the required checker, and keeps all of them for per-frame
 * updates. Each update lets every unit that reports it is swiping move to its candidate position,
 * but only if WillIntersect finds no overlap with another unit there, and then advances the
 * checker. Init must run before the update or IsBusy, because it assigns the checker they call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    [RequireComponent(typeof(PuzzleChecker))]
    public class PuzzleSwipeBlocks : MonoBehaviour, IPuzzleGenerator
    {
        public PuzzleGeneratorData m_puzzleGeneratorData;
        private IPuzzleChecker m_puzzleChecker;

        public List<GameObject> m_swipeObjects = new List<GameObject>();
        private List<ISwipeBlocksUnit> m_swipeUnits = new List<ISwipeBlocksUnit>();

        /// <summary>
        /// Only units gathered by Init are reset; before Init the list is empty and this does
        /// nothing.
        /// </summary>
        public void Reset()
        {
            for (int i = 0; i < m_swipeUnits.Count; i++)
            {
                m_swipeUnits[i].ResetBlocksUnit();
            }
        }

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
            List<IPuzzleSolveCondition> conditions = new List<IPuzzleSolveCondition>();

            for (int i = 0; i < m_swipeObjects.Count; i++)
            {
                // Objects without an ISwipeBlocksUnit component are skipped.
                ISwipeBlocksUnit unit = m_swipeObjects[i].GetComponent<ISwipeBlocksUnit>();

                if (unit != null)
                {
                    unit.Setup(puzzleEntity);
                    m_swipeUnits.Add(unit);

                    // Only units that also implement IPuzzleSolveCondition, such as
                    // SwipeTargetUnit, count toward solving; SwipeBlockUnit pieces only act as
                    // obstacles.
                    IPuzzleSolveCondition cond = unit as IPuzzleSolveCondition;
                    if (cond != null)
                    {
                        conditions.Add(cond);
                    }
                }
            }

            // RequireComponent guarantees a PuzzleChecker on this object; GetComponent returns the
            // first component implementing IPuzzleChecker.
            m_puzzleChecker = GetComponent<IPuzzleChecker>();
            m_puzzleChecker.Setup(puzzleEntity, this, conditions);
        }

        public void OnDoneInitAll()
        {

        }

        public void UpdatePuzzleGenerator()
        {
            for (int i = 0; i < m_swipeUnits.Count; i++)
            {
                // Units are processed in list order and each move takes effect at once, so a later
                // unit is tested against earlier units' new positions in the same frame.
                if (m_swipeUnits[i].IsSwiping())
                {
                    bool isColliding = IsColliding(m_swipeUnits[i]);
                    // A blocked move passes false; what the unit does with that is decided in its
                    // own SwipeToCandidatePos.
                    m_swipeUnits[i].SwipeToCandidatePos(!isColliding);
                }
            }

            m_puzzleChecker.UpdatePuzzleChecker();
        }

        public bool IsBusy()
        {
            return m_puzzleChecker.IsBusy();
        }

        private bool IsColliding(ISwipeBlocksUnit unit)
        {
            for (int i = 0; i < m_swipeUnits.Count; i++)
            {
                // The reference comparison keeps a unit from being tested against its own rect.
                if (m_swipeUnits[i] != unit)
                {
                    if (unit.GetRectTransform().WillIntersect(m_swipeUnits[i].GetRectTransform(), unit.GetCandidatePos()))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
