/*
 * Runs a puzzle whose units change state step by step on tap. Init collects the ITransitionalUnit
 * components on the listed objects, sets them up with this generator and registers them as solve
 * conditions with the required checker. It also sets up the optional inventory checker. A tapped
 * unit calls ProcessTap, which acts only when the checker allows play and is not busy. It then
 * either advances the unit directly or lets the inventory checker choose the direction from the
 * selected inventory item.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    [RequireComponent(typeof(PuzzleChecker))]
    public class PuzzleTransitional : MonoBehaviour, IPuzzleGenerator
    {
        public PuzzleGeneratorData m_puzzleGeneratorData;
        private IPuzzleChecker m_puzzleChecker;
        public TransitionalInventoryChecker m_inventoryChecker;

        public List<GameObject> m_transitionalUnitObjects = new List<GameObject>();
        private List<ITransitionalUnit> m_transitionalUnits = new List<ITransitionalUnit>();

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

            for (int i = 0; i < m_transitionalUnitObjects.Count; i++)
            {
                // Objects lacking an ITransitionalUnit component are skipped.
                ITransitionalUnit unit = m_transitionalUnitObjects[i].GetComponent<ITransitionalUnit>();

                if (unit != null)
                {
                    unit.Setup(this, puzzleEntity);
                    m_transitionalUnits.Add(unit);
                    // TransitionalImageUnit and TransitionalTransformUnit implement both
                    // interfaces, so for them the cast yields the unit itself.
                    conditions.Add(unit as IPuzzleSolveCondition);
                }
            }

            m_puzzleChecker = GetComponent<IPuzzleChecker>();
            m_puzzleChecker.Setup(puzzleEntity, this, conditions);

            if(null != m_inventoryChecker)
            {
                m_inventoryChecker.Setup(puzzleEntity);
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

        /// <summary>
        /// Returns true whenever the gate passes, even if the inventory checker then changes
        /// nothing. TransitionalImageUnit decides whether to play its sound from this result.
        /// </summary>
        public bool ProcessTap(ITransitionalUnit transitionalUnit)
        {
            if (m_puzzleChecker.CanPlay() == true && m_puzzleChecker.IsBusy() == false)
            {
                if(null == m_inventoryChecker)
                {
                    transitionalUnit.SetNextTransition();
                }
                else
                {
                    m_inventoryChecker.CheckInventory(transitionalUnit);
                }
                
                return true;
            }
            return false;
        }
    }
}
