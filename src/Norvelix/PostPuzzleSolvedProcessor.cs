/*
 * Plays the "OnSolved" transition on a set of ITransitionable objects in parallel. On repeated
 * calls, the first UpdatePostProcessor queues the transitions and returns true without advancing
 * them. Later calls advance them and return true while any is still playing, then false. The
 * GameObject constructor skips objects that have no ITransitionable.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
	public class PostPuzzleSolvedProcessor
	{
		private List<ITransitionable> m_transitionables;
		private ITransitionManager m_transitionManager;
		private bool m_hasStarted;
		private string m_onSolvedTransitionId = "OnSolved";

		public PostPuzzleSolvedProcessor( List<GameObject> transitionableObjects )
		{
			m_transitionables = new List<ITransitionable>();
			for ( int i = 0; i < transitionableObjects.Count; i++ )
			{
				ITransitionable transitionable = transitionableObjects[i].GetComponent<ITransitionable>();
				if ( null != transitionable )
				{
					m_transitionables.Add( transitionable );
				}
			}

			m_transitionManager = new TransitionManagerParallel();
		}

		public PostPuzzleSolvedProcessor( List<ITransitionable> transitionables ) 
		{
			// The List constructor copies the entries, so later changes to the caller's list do
			// not affect this processor.
			m_transitionables = new List<ITransitionable>( transitionables );
			m_transitionManager = new TransitionManagerParallel();
		}

		public void SetSolved()
		{
			for ( int i = 0; i < m_transitionables.Count; i++ )
			{
				m_transitionManager.AddTransition( m_transitionables[i], m_onSolvedTransitionId );
			}
		}

		public bool IsBusy()
		{
			return m_transitionManager.IsPlaying();
		}

		public bool UpdatePostProcessor()
		{
			if ( !m_hasStarted )
			{
				// Setting the flag first makes this branch run only on the first call.
				m_hasStarted = true;
				SetSolved();
				return true;
			}

			m_transitionManager.UpdateTransitions();

			if ( m_transitionManager.IsPlaying() )
			{
				return true;
			}

			return false;
		}


	}
}
