/*
 * Builds a card-monte puzzle from one or more CardMonteProcessor rounds. Each round becomes a
 * solve condition of the PuzzleChecker that RequireComponent keeps on the same object. Init must
 * run before IsBusy or UpdatePuzzleGenerator, because both use the checker Init fetches. The
 * puzzle is busy while any processor is shuffling or while the checker itself is busy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
	[RequireComponent(typeof(PuzzleChecker))]
	public class PuzzleCardMonte : MonoBehaviour, IPuzzleGenerator
	{
		public PuzzleGeneratorData m_puzzleGeneratorData;
		public List<CardMonteProcessor> m_processors = new List<CardMonteProcessor>();
		private IPuzzleChecker m_puzzleChecker;

		public PuzzleGeneratorData GetPuzzleGeneratorData() { return m_puzzleGeneratorData; }
		public void SetPuzzleGeneratorData( PuzzleGeneratorData data ) { m_puzzleGeneratorData = data; }

		public void Init( PuzzleEntity puzzleEntity )
		{
			List<IPuzzleSolveCondition> solveConditions = new List<IPuzzleSolveCondition>();
			m_puzzleChecker = GetComponent<IPuzzleChecker>();
			for ( int i = 0; i < m_processors.Count; i++ )
			{
				// Each processor receives the checker before the checker is set up, since
				// TrySwapCard asks it whether play may start.
				m_processors[i].Setup( puzzleEntity, m_puzzleChecker );
				solveConditions.Add( m_processors[i] );
			}
			// Each processor is passed to the checker as a solve condition, and its HasSolved
			// compares its count of correct picks with its m_maxSequence.
			m_puzzleChecker.Setup( puzzleEntity, this, solveConditions );
		}

		public void OnDoneInitAll()
		{
		}

		public bool IsBusy()
		{
			bool isBusy = false;
			for ( int i = 0; i < m_processors.Count; i++ )
			{
				if ( m_processors[i].IsPlaying )
				{
					isBusy = true;
					break;
				}
			}
			return isBusy || m_puzzleChecker.IsBusy();
		}

		public void UpdatePuzzleGenerator() { m_puzzleChecker.UpdatePuzzleChecker(); }
	}
}
