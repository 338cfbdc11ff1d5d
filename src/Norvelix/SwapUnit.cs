/*
 * Tappable image tile of a PuzzleSwap. Setup records the tile's list index, anchored position and
 * rotation as SwapUnitData, and registers a tap handler that forwards taps to
 * PuzzleSwap.ProcessTap. A swap replaces that data with another unit's and moves the image to
 * match, so the index travels with the slot. HasSolved compares the index the unit now holds
 * against its accepted orders, and selection highlighting runs through the ITransitionable on the
 * same object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections.Generic;

namespace Norvelix
{
    /// <summary>
    /// Slot a unit currently occupies: its index in the PuzzleSwap list, plus the position and
    /// rotation of that slot.
    /// </summary>
    public struct SwapUnitData
    {
        public int m_index;
        public Vector2 m_pos;
        public Vector3 m_rotation;

        public SwapUnitData(int index, Vector2 pos, Vector3 rot)
        {
            m_index = index;
            m_pos = pos;
            m_rotation = rot;
        }
    }

    [RequireComponent(typeof(Image))]
    public class SwapUnit : MonoBehaviour, ISwappablePuzzleUnit<SwapUnitData>, IPuzzleSolveCondition, IToggleableUnit
    {
        //unit data
        public int m_correctOrder;
        public List<int> m_additionalOrder = new List<int>();

        //tween data
        private const string m_onSelectTransitionId = "OnSelect";
        private const string m_onUnselectTransitionId = "OnUnselect";

        private Image m_image;

        private bool m_isHighlighted;
        private PuzzleSwap m_puzzleSwap;
        private SwapUnitData m_swapData;
        private TapController m_tapController;
        private ITransitionable m_transitionable;

        public void Setup(PuzzleSwap puzzleSwap, int index, PuzzleEntity puzzleEntity)
        {
            m_image = GetComponent<Image>();
            m_tapController = new TapController(gameObject);
            m_tapController.AddTapEvent(OnTap);

            m_puzzleSwap = puzzleSwap;

            m_swapData = new SwapUnitData(index, 
                m_image.rectTransform.anchoredPosition, 
                m_image.rectTransform.eulerAngles);

            m_transitionable = GetComponent<ITransitionable>();
            if (m_transitionable == null)
            {
                Debug.LogError(this.gameObject.name + " cant find ITransitionable component!");
            }
        }
        
        public bool HasSolved()
        {
            // Any index in m_additionalOrder is accepted as well as m_correctOrder. For example,
            // with correct order 2 and additional [5], the unit counts as solved while holding
            // index 2 or 5.
            for(int i = 0; i < m_additionalOrder.Count; ++i)
            {
                if(m_additionalOrder[i] == m_swapData.m_index)
                {
                    return true;
                }
            }

            return m_swapData.m_index == m_correctOrder;
        }

        public void SetSolved()
        {
            // Only the index changes; the image keeps its current position and rotation.
            m_swapData.m_index = m_correctOrder;
        }

        public SwapUnitData GetCurSwap()
        {
            return m_swapData;
        }

        public void Swap(SwapUnitData swapData)
        {
            m_swapData = swapData;
            m_image.rectTransform.anchoredPosition = m_swapData.m_pos;
            m_image.rectTransform.eulerAngles = m_swapData.m_rotation;
        }

        public void SetToggle()
        {
            // Each call flips the highlight and plays the matching OnSelect or OnUnselect
            // transition.
            m_isHighlighted = !m_isHighlighted;
            m_transitionable.SetPlay(m_isHighlighted ? m_onSelectTransitionId : m_onUnselectTransitionId);
        }

        public bool ToggleFlag()
        {
            return m_isHighlighted;
        }

        private void OnTap(BaseEventData baseEvent)
        {
            m_puzzleSwap.ProcessTap(this);
        }
    }
}
