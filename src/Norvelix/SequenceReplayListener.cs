namespace Norvelix
{
    /// <summary>
    /// Listens to one SequentialProcessor and asks for its current batch to be shown again at
    /// the start, after a wrong press and when a batch is done and another one follows.
    /// </summary>
    public class SequenceReplayListener : ISequentialProcessorListener
    {
        private SequentialProcessor m_processor;
        private bool m_shouldReplay = true;

        public SequenceReplayListener(SequentialProcessor processor)
        {
            m_processor = processor;
        }

        #region ISequentialProcessorListener implementation

        public void OnProcessSequential(SequentialProcessorEvent ev)
        {
            if (ev.m_result == BatchSequenceLogic.RESULT_MISMATCH ||
                (ev.m_result == BatchSequenceLogic.RESULT_BATCH_COMPLETE && ev.m_hasNext))
            {
                m_shouldReplay = true;
            }
        }

        #endregion

        /// <summary>
        /// Shows the batch as soon as the puzzle can be played; a solved processor shows nothing.
        /// </summary>
        public void UpdateReplay(IPuzzleChecker puzzleChecker)
        {
            if (!m_shouldReplay || !puzzleChecker.CanPlay())
            {
                return;
            }

            m_shouldReplay = false;

            if (!m_processor.HasSolved())
            {
                m_processor.AutomateSequence();
            }
        }
    }
}
