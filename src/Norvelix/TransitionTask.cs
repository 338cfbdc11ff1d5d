namespace Norvelix
{
    /// <summary>
    /// Definition of task used by transition
    /// It changes transitionid to transition in transitionable
    /// </summary>
    class TransitionTask
    {
        /// <summary>
        /// class that will be processed by task
        /// </summary>
        public ITransitionable m_transitionable;

        /// <summary>
        /// transition id will be used as action
        /// </summary>
        public string m_transitionId;

        /// <summary>
        /// current state of the task.
        /// flag for transition cycles
        /// </summary>
        public bool m_isPlaying = false;

        /// <summary>
        /// Constructor is mostly used from inside of transition manager.
        /// </summary>
        /// <param name="transitionable">transitionable</param>
        /// <param name="transitionId">transition id will be its action</param>
        public TransitionTask(ITransitionable transitionable, string transitionId)
        {
            m_transitionable = transitionable;
            m_transitionId = transitionId;
            // Every task begins unstarted. Managers set m_isPlaying when they call SetPlay and use
            // it to tell a start from a completion.
            m_isPlaying = false;
        }
    }
}
