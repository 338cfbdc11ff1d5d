using UnityEngine;
using UnityEngine.EventSystems;

namespace Norvelix
{
    /// <summary>
    /// Drag input for an object: the engine's drag events move its rect with the pointer along
    /// m_dragAxis, and every IDragListener on the same object gets OnDragStart, OnDrag and
    /// OnDragEnd with the pointer position. A disabled component starts no drag, but a drag that
    /// has started always ends.
    /// </summary>
    [DisallowMultipleComponent]
    public class DraggableObject : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public DragAxis m_dragAxis = DragAxis.Both;

        private RectTransform m_rectTransform;
        private Vector2 m_startPos;
        private Vector2 m_pressPos;
        private bool m_isDragging = false;
        private IDragListener[] m_listeners = new IDragListener[0];

        public bool IsDragging()
        {
            return m_isDragging;
        }

        /// <summary>
        /// The rect follows the pointer's offset from where it was pressed, so it lands at the
        /// same place however the move is split into events.
        /// </summary>
        private void MoveWithPointer(Vector2 pointerPos)
        {
            var offset = pointerPos - m_pressPos;
            var pos = m_startPos;

            if (m_dragAxis != DragAxis.Vertical)
            {
                pos.x += offset.x;
            }

            if (m_dragAxis != DragAxis.Horizontal)
            {
                pos.y += offset.y;
            }

            m_rectTransform.anchoredPosition = pos;
        }

        #region IBeginDragHandler implementation

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!enabled || m_isDragging)
            {
                return;
            }

            m_rectTransform = GetComponent<RectTransform>();
            m_startPos = m_rectTransform.anchoredPosition;
            m_pressPos = eventData.pressPosition;
            m_isDragging = true;

            // Listeners are read at every start, so ones added after this component count too.
            m_listeners = GetComponents<IDragListener>();

            MoveWithPointer(eventData.position);

            for (int i = 0; i < m_listeners.Length; i++)
            {
                m_listeners[i].OnDragStart(eventData.position);
            }
        }

        #endregion

        #region IDragHandler implementation

        public void OnDrag(PointerEventData eventData)
        {
            if (!m_isDragging)
            {
                return;
            }

            MoveWithPointer(eventData.position);

            for (int i = 0; i < m_listeners.Length; i++)
            {
                m_listeners[i].OnDrag(eventData.position);
            }
        }

        #endregion

        #region IEndDragHandler implementation

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!m_isDragging)
            {
                return;
            }

            MoveWithPointer(eventData.position);
            m_isDragging = false;

            for (int i = 0; i < m_listeners.Length; i++)
            {
                m_listeners[i].OnDragEnd(eventData.position);
            }
        }

        #endregion
    }
}
