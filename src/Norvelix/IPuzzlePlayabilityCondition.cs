/*
 * Condition added to an IPuzzleChecker through AddPlayabilityCondition that says whether the
 * puzzle can be played.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IPuzzlePlayabilityCondition
    {
        bool CanPlayPuzzle();
    }
}
