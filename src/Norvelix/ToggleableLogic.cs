/*
 * Holds a selected flag for a game object and plays its OnSelect or OnUnselect transition whenever
 * the flag is set.
 */
using UnityEngine;

namespace Norvelix
{
    public class ToggleableLogic
    {
        public bool IsSelected { get; private set; }
        private ITransitionable m_transitionable;
        private readonly string m_onSelectTransitionId = "OnSelect";
        private readonly string m_onUnselectTransitionId = "OnUnselect";

        public ToggleableLogic(GameObject gameObject)
        {
            m_transitionable = gameObject.GetComponent<ITransitionable>();
        }

        public void SetToggle()
        {
            IsSelected = !IsSelected;
            m_transitionable.SetPlay(IsSelected ? m_onSelectTransitionId : m_onUnselectTransitionId);
        }

        public void SetSelected(bool flag)
        {
            IsSelected = flag;
            // The transition plays even when the flag does not change, so forcing the solved state
            // replays it.
            m_transitionable.SetPlay(IsSelected ? m_onSelectTransitionId : m_onUnselectTransitionId);
        }
    }
}
