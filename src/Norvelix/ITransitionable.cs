/*
 * Object with an ID that plays transitions by ID, reports whether any or a given one is playing,
 * and receives will-play and did-play calls.
 */
using UnityEngine;

namespace Norvelix
{
	public interface ITransitionable 
	{
		string GetId();
		void SetPlay(string transitionId);
		bool IsPlayingAny();
		bool IsPlaying(string transitionId);
		void WillPlay(string transitionId);
		void DidPlay(string transitionId);
    }
}
