/*
 * Builds the abacus puzzle generator. Init sets up every bar and collects each one as a solve
 * condition, then hands them to the IPuzzleChecker on the same GameObject. Per-frame updates and
 * busy queries are passed on to that checker.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
	public class PuzzleAbacus : MonoBehaviour, IPuzzleGenerator
	{
		public PuzzleGeneratorData m_puzzleGeneratorData;
		public List<AbacusBar> m_abacusBars = new List<AbacusBar>();
		private IPuzzleChecker m_puzzleChecker;

		#region IPuzzleGenerator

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
			// The checker must sit on this GameObject, or later calls have nothing to reach.
			m_puzzleChecker = GetComponent<IPuzzleChecker>();

			var solves = new List<IPuzzleSolveCondition>();

			for (int i = 0; i < m_abacusBars.Count; i++)
			{
				solves.Add(m_abacusBars[i]);
				// Each bar's container is built here, before the checker starts updating and
				// reading its solved flag.
				m_abacusBars[i].Setup(puzzleEntity);
			}

			m_puzzleChecker.Setup(puzzleEntity, this, solves);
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

		#endregion
	}
}
