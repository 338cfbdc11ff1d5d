/*
 * Processes one ISequencePuzzleUnit and returns a bool result.
 */
using UnityEngine;

namespace Norvelix
{
    public interface ISequentialProcessor
    {
        bool Process(ISequencePuzzleUnit unit);
    }
}
