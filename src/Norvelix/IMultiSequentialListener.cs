/*
 * Receives maximum tries and stage in OnInit, and current tries, stage and a
 * SequentialProcessorEvent in OnPostProcess.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IMultiSequentialListener
    {
        void OnInit(uint maxTries, int maxStage);
        void OnPostProcess(uint curTries, int curStage, SequentialProcessorEvent seqEvent);
    }
}
