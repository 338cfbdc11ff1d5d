using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Hands out the items of a list one at a time, first to last. The list is copied, so later
    /// changes to it do not reach the sequence.
    /// </summary>
    public class SequenceController<T>
    {
        private Queue<T> m_sequences;

        /// <summary>
        /// A null list gives an empty sequence.
        /// </summary>
        public SequenceController(List<T> sequences)
        {
            m_sequences = null != sequences ? new Queue<T>(sequences) : new Queue<T>();
        }

        /// <summary>
        /// Removes and returns the next item. Throws InvalidOperationException when none is left,
        /// so check Count first.
        /// </summary>
        public T DequeueSequence()
        {
            return m_sequences.Dequeue();
        }

        /// <summary>
        /// The number of items not yet dequeued.
        /// </summary>
        public int Count()
        {
            return m_sequences.Count;
        }
    }
}
