/*
 * A tappable toggle piece for PuzzleToggleable. Taps go to the processor's Process, the selection
 * state lives in a ToggleableLogic, and the piece counts as solved when its selection matches
 * m_shouldSelected. Setup must run before any other call, because it creates the logic and the tap
 * handler.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Norvelix
{
    public class ToggleUnit : MonoBehaviour, IPuzzleSolveCondition, IToggleableUnit
    {
        public bool m_shouldSelected;
        private ToggleableLogic m_logic;
        private TapController m_tapController;
        private PuzzleToggleable m_processor;

        public void Setup(PuzzleToggleable processor)
        {
            m_processor = processor;
            m_logic = new ToggleableLogic(gameObject);
            m_tapController = new TapController(gameObject);
            m_tapController.AddTapEvent(OnTap);
        }

        private void OnTap(BaseEventData baseEvent)
        {
            m_processor.Process(this);
        }

        public bool HasSolved()
        {
            return m_shouldSelected == m_logic.IsSelected;
        }

        public void SetSolved()
        {
            m_logic.SetSelected(m_shouldSelected);
        }

        public void SetToggle()
        {
            m_logic.SetToggle();
        }

        public bool ToggleFlag() { return m_logic.IsSelected; }
    }
}
