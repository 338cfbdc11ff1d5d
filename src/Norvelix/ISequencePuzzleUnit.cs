/*
 * Puzzle unit in a sequence, identified by the integer that GetIndex returns.
 */
using UnityEngine;

namespace Norvelix
{
    public interface ISequencePuzzleUnit
    {
        int GetIndex();
    }
}
