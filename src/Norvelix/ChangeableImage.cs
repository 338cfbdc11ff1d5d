/*
 * Plays the transition named by m_onSolvedId on this object's ITransitionable when a solved event
 * arrives for the puzzle id set here. Events for other puzzles are ignored.
 */
using UnityEngine;

namespace Norvelix
{
	public class ChangeableImage : MonoBehaviour, IObserver, IGenericObserver<OnSolvedPuzzleEntityEvent>
	{
		public string m_puzzleEntityId;
		private ITransitionable m_transitionable;
		public string m_onSolvedId;

		void Awake()
		{
			m_transitionable = GetComponent<ITransitionable>();
		}

		public void ReceiveMessage( OnSolvedPuzzleEntityEvent ev )
		{
			if ( ev.m_puzzleId == m_puzzleEntityId )
			{
				m_transitionable.SetPlay( m_onSolvedId );
			}
		}

	}
}
