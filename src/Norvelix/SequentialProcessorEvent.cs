using System;

namespace Norvelix
{
    /// <summary>
    /// What one press did: m_result is the BatchSequenceLogic result (0 once the batch is
    /// complete), m_hasNext tells whether a completed batch was followed by another one.
    /// </summary>
    [Serializable]
    public struct SequentialProcessorEvent
    {
        public int m_result;
        public bool m_hasNext;

        public SequentialProcessorEvent(int result, bool hasNext)
        {
            this.m_result = result;
            this.m_hasNext = hasNext;
        }
    }
}
