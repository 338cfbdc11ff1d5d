using System;
using System.Collections.Generic;

namespace Norvelix
{
    /// <summary>
    /// One batch: the unit indices to press, in order.
    /// </summary>
    [Serializable]
    public class BatchSequenceData
    {
        public List<int> m_sequences = new List<int>();
    }
}
