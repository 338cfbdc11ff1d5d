/*
 * Collects ITransitionable objects with a transition ID, updates them, and reports their playing
 * state and count.
 */
using UnityEngine;

namespace Norvelix
{
	public interface ITransitionManager 
	{
		void AddTransition(ITransitionable transitionable, string transitionId);
		void UpdateTransitions();
		bool IsPlaying();
		int CountTransition();
    }

}
