/*
 * Decides whether a puzzle can be played and whether it is solved, using conditions given at setup
 * or added later, and reports whether it is busy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    public interface IPuzzleChecker
    {
        void Setup(PuzzleEntity puzzleEntity, IPuzzleGenerator puzzleGenerator, List<IPuzzleSolveCondition> solveConditions);
        bool CanPlay();
        bool HasSolved();
        bool UpdatePuzzleChecker();
        void AddPlayabilityCondition(IPuzzlePlayabilityCondition playCondition);
        void AddSolveCondition(IPuzzleSolveCondition solveCondition);
        bool IsBusy();
    }
}
