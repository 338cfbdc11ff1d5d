using System.Collections.Generic;

namespace Norvelix
{
    /// <summary>
    /// Matches presses against a list of batches, one batch at a time. The presses still wanted
    /// for the current batch wait in a queue.
    /// </summary>
    public class BatchSequenceLogic
    {
        /// <summary>
        /// Results of IsMatchCurrentBatchSequence.
        /// </summary>
        public const int RESULT_BATCH_COMPLETE = 0;
        public const int RESULT_MATCH = 1;
        public const int RESULT_MISMATCH = -1;

        private List<BatchSequenceData> m_batches = new List<BatchSequenceData>();
        private int m_curBatchIdx = 0;
        private Queue<int> m_pendingSequences = new Queue<int>();

        public void AddBatch(BatchSequenceData batch)
        {
            m_batches.Add(batch);
        }

        /// <summary>
        /// The current batch is wanted again from its first press.
        /// </summary>
        public void QueueCurrentBatch()
        {
            m_pendingSequences = new Queue<int>(GetCurrentBatchSequences());
        }

        /// <summary>
        /// Back to the first batch, from its first press.
        /// </summary>
        public void RestartBatch()
        {
            m_curBatchIdx = 0;
            QueueCurrentBatch();
        }

        /// <summary>
        /// RESULT_MATCH when the index is the next wanted press, RESULT_BATCH_COMPLETE when it was
        /// the last one of the batch, RESULT_MISMATCH otherwise, which queues the batch again from
        /// its start. A press with nothing queued (the batch not queued yet, or just completed)
        /// queues the current batch first.
        /// </summary>
        public int IsMatchCurrentBatchSequence(int index)
        {
            if (m_pendingSequences.Count == 0)
            {
                QueueCurrentBatch();

                // An empty batch has nothing to match.
                if (m_pendingSequences.Count == 0)
                {
                    return RESULT_BATCH_COMPLETE;
                }
            }

            if (m_pendingSequences.Peek() != index)
            {
                QueueCurrentBatch();
                return RESULT_MISMATCH;
            }

            m_pendingSequences.Dequeue();

            return m_pendingSequences.Count == 0 ? RESULT_BATCH_COMPLETE : RESULT_MATCH;
        }

        /// <summary>
        /// Moves to the next batch and returns true; after the last batch it stays there and
        /// returns false. The new batch still has to be queued.
        /// </summary>
        public bool SetNextBatch()
        {
            if (m_curBatchIdx + 1 < m_batches.Count)
            {
                m_curBatchIdx++;
                return true;
            }

            return false;
        }

        /// <summary>
        /// A copy of the current batch's presses; empty when there is no batch.
        /// </summary>
        public List<int> GetCurrentBatchSequences()
        {
            if (m_curBatchIdx < m_batches.Count && null != m_batches[m_curBatchIdx])
            {
                return new List<int>(m_batches[m_curBatchIdx].m_sequences);
            }

            return new List<int>();
        }
    }
}
