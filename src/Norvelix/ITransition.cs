/*
 * Named transition that can be played, stopped, fast-forwarded and checked for whether it is
 * playing.
 */
using UnityEngine;

namespace Norvelix
{
	public interface ITransition 
	{
		string GetTransitionName();
		void Play();
		void Stop();  
		bool IsPlaying();
		void FastForward();
    }
}
