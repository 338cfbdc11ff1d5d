/*
 * Unit set up with its PuzzleTransitional and PuzzleEntity that steps to the next or previous
 * transition.
 */
using UnityEngine;

namespace Norvelix
{
	public interface ITransitionalUnit  
	{
		void Setup(PuzzleTransitional puzzleTransitional, PuzzleEntity puzzleEntity);
        void SetNextTransition();
        void SetPreviousTransition();
    }
}
