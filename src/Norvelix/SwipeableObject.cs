using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Norvelix
{
    /// <summary>
    /// Turns the drags on its GameObject into swipes for every ISwipeListener on that object:
    /// OnStartSwipe once the pointer has moved (so the direction is known), OnSwiping with the
    /// move since the last event, and OnEndSwipe at release.
    /// </summary>
    [DisallowMultipleComponent]
    public class SwipeableObject : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        private List<ISwipeListener> m_listeners = new List<ISwipeListener>();
        private SwipeMovement m_swipeMovement;
        private bool m_isDragging;
        private Vector2 m_pressPos;
        private Vector2 m_lastPos;

        /// <summary>
        /// Begins the swipe once the pointer is away from where it was pressed; a drag that has
        /// not moved yet waits for its first move.
        /// </summary>
        private void TryStartSwipe(Vector2 pos)
        {
            Vector2 delta = pos - m_pressPos;
            if (null != m_swipeMovement || delta == Vector2.zero)
            {
                return;
            }

            m_swipeMovement = new SwipeMovement(delta);
            for (int i = 0; i < m_listeners.Count; i++)
            {
                m_listeners[i].OnStartSwipe(m_swipeMovement);
            }
        }

        #region IBeginDragHandler implementation

        /// <summary>
        /// The listeners are the ISwipeListeners on this object when the drag begins.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            m_listeners.Clear();
            m_listeners.AddRange(GetComponents<ISwipeListener>());
            m_swipeMovement = null;
            m_isDragging = true;
            m_pressPos = eventData.pressPosition;
            m_lastPos = eventData.position;

            TryStartSwipe(eventData.position);
        }

        #endregion

        #region IDragHandler implementation

        public void OnDrag(PointerEventData eventData)
        {
            if (!m_isDragging)
            {
                return;
            }

            Vector2 pos = eventData.position;
            Vector2 change = pos - m_lastPos;
            m_lastPos = pos;

            if (null == m_swipeMovement)
            {
                TryStartSwipe(pos);
                if (null == m_swipeMovement)
                {
                    return;
                }
            }

            m_swipeMovement.SetDelta(pos - m_pressPos);
            for (int i = 0; i < m_listeners.Count; i++)
            {
                m_listeners[i].OnSwiping(m_swipeMovement, change);
            }
        }

        #endregion

        #region IEndDragHandler implementation

        /// <summary>
        /// A drag that never moved delivers no swipe at all.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            if (!m_isDragging)
            {
                return;
            }

            m_isDragging = false;
            if (null == m_swipeMovement)
            {
                m_listeners.Clear();
                return;
            }

            m_swipeMovement.SetDelta(eventData.position - m_pressPos);
            for (int i = 0; i < m_listeners.Count; i++)
            {
                m_listeners[i].OnEndSwipe(m_swipeMovement);
            }

            m_swipeMovement = null;
            m_listeners.Clear();
        }

        #endregion
    }
}
