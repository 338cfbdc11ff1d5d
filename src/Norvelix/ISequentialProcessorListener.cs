/*
 * Receives SequentialProcessorEvent values through OnProcessSequential.
 */
using UnityEngine;

namespace Norvelix
{
    public interface ISequentialProcessorListener
    {
        void OnProcessSequential(SequentialProcessorEvent ev);
    }

}
