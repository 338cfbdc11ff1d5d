/*
 * One tile of a slide puzzle, driven by swipe callbacks. Setup stores the tile's row, column and
 * starting anchored position as both its current and its initial slot. Swipe start and end are
 * passed to the owning ISlideBlocksProcessor, which moves tiles by handing them another tile's
 * slot through SetSlideTo or SetSlideFrom. The empty tile, marked by m_isEmpty, acts as the pivot
 * and never starts a swipe itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections.Generic;
using ListExtensions;

namespace Norvelix
{
    public class SlideBlocksUnit : MonoBehaviour, ISwipeListener, ISlideBlocksUnit
    {
        public bool m_isEmpty;
        public TweenData m_tweenData;
        public List<int> m_desiredGrid;

        private Image m_image;
        private SlideBlocksData m_unitData;
        private bool m_isSliding = false;
        private RectTransform m_rectTransform;

        private ISlideBlocksProcessor m_processor;

        /// <summary>
        /// Slot taken in Setup, which Reset returns to. Because the struct is copied, it shares its
        /// Grid list with the starting slot, but SetSolved replaces that list rather than changing
        /// it, so this copy stays intact.
        /// </summary>
        private SlideBlocksData m_initData;

        private TransitionUtil m_transitionUtil = new TransitionUtil();

        public void Reset()
        {
            m_unitData = m_initData;
            m_rectTransform.anchoredPosition = m_unitData.Pos;
        }

        private bool CanPlay()
        {
            return !m_isEmpty && !IsSliding();
        }

        public void OnStartSwipe(SwipeMovement swipeMov)
        {
            if (!CanPlay())
                return;

            m_isSliding = true;
            m_processor.StartSwipeUnit(swipeMov, this);
        }

        public void OnSwiping(SwipeMovement swipeMov, Vector2 deltaPos)
        {
            if (!CanPlay())
                return;

            m_processor.SwipingUnit(swipeMov);
        }

        /// <summary>
        /// Unlike the start and swiping callbacks, this one is not gated by CanPlay. The sliding
        /// flag is always cleared, and the processor's EndSwipeUnit decides whether anything moves.
        /// </summary>
        public void OnEndSwipe(SwipeMovement swipeMov)
        {
            m_isSliding = false;
            m_processor.EndSwipeUnit();
        }

        public void OnHoldSwipe(SwipeMovement swipeMov)
        {
        }

        public void Setup(ISlideBlocksProcessor processor, int r, int c)
        {
            m_image = GetComponent<Image>();
            m_processor = processor;

            m_rectTransform = GetComponent<RectTransform>();

            m_unitData = new SlideBlocksData(r, c, m_rectTransform.anchoredPosition);

            m_initData = m_unitData;
        }

        public SlideBlocksData GetSlideBlocksData()
        {
            return m_unitData;
        }

        public bool IsSliding()
        {
            // True while a swipe of this tile is under way or its image tween is still playing.
            return m_isSliding || m_transitionUtil.IsPlaying(m_image);
        }

        public bool IsPivot()
        {
            return m_isEmpty;
        }

        public Vector2 GetSlidingPos()
        {
            return m_rectTransform.anchoredPosition;
        }

        public void SetSlideTo(SlideBlocksData newPlace)
        {
            m_unitData = newPlace;

            // The tile takes over the target slot's grid and position, then tweens its own rect to
            // that position.
            m_transitionUtil.SetMove(m_image.rectTransform, 
                new InterpolationData(new Vec2(m_unitData.Pos.x, m_unitData.Pos.y), m_tweenData), null);
        }

        public void SetSolved()
        {
            // A copy is stored, so the unit's grid list is never the same list as m_desiredGrid.
            m_unitData.Grid = new List<int>(m_desiredGrid);
        }

        public bool IsPlacedCorrectly()
        {
            return m_desiredGrid.IsEqual(m_unitData.Grid);
        }

        public Vector2 GetSize()
        {
            return m_rectTransform.GetSize();
        }

        public void SetSlideFrom(SlideBlocksData newPlace, Vector2 fromPos)
        {
            // Snaps to fromPos first so the tween starts from there, for example from one tile
            // beyond the edge of a row.
            m_rectTransform.anchoredPosition = fromPos;
            SetSlideTo(newPlace);
        }
    }
}
