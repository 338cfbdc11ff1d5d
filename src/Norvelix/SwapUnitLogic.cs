/*
 * Shared behaviour for swap puzzle pieces. The constructor wires a tap on the object to the
 * processor's Process with type argument T and the owning unit. SwapPos places the piece, and
 * SetToggle flips its selection and plays the matching transition.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Norvelix
{
    public class SwapUnitLogic<T>
    {
        public int m_correctOrder;
        private Image m_image;
        private bool m_isSelected;
        private ISwapProcessor m_swapProcessor;
        private ISwapUnit m_swapUnit;
        private TapController m_tapController;
        private ITransitionable m_transitionable;

        private readonly string m_onSelectTransitionId = "OnSelect";
        private readonly string m_onUnselectTransitionId = "OnUnselect";

        public SwapUnitLogic(GameObject gameObject, ISwapUnit swapUnit, ISwapProcessor processor)
        {
            m_image = gameObject.GetComponent<Image>();
            m_transitionable = gameObject.GetComponent<ITransitionable>();
            m_tapController = new TapController(gameObject);
            m_tapController.AddTapEvent(OnTap);
            m_swapProcessor = processor;
            m_swapUnit = swapUnit; 

            // A missing ITransitionable is only logged; construction still finishes, but SetToggle
            // then has no component to play on.
            if (m_transitionable == null) {
                Debug.LogError(gameObject.name + " cant find ITransitionable component!");
            }
        }

        private void OnTap(BaseEventData baseEvent)
        {
            m_swapProcessor.Process<T>(m_swapUnit);
        }

        public void SwapPos(Vector2 pos, Vector3 rot)
        {
            m_image.rectTransform.anchoredPosition = pos;
            // eulerAngles is the world-space rotation, which matches the values UnorderedSwapUnit
            // reads from eulerAngles.
            m_image.rectTransform.eulerAngles = rot;
        }

        public void SetToggle()
        {
            m_isSelected = !m_isSelected;
            m_transitionable.SetPlay(m_isSelected ? m_onSelectTransitionId : m_onUnselectTransitionId);
        }

        public bool ToggleFlag()
        {
            return m_isSelected;
        }
    }
}
