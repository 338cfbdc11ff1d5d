// Plain stand-in for the Unity engine: UnityEngine.EventSystems (pointer events, EventTrigger).
// There is no screen or pointer: the host sends the events with EventSystem.Click and
// EventSystem.Drag, or calls EventTrigger.OnPointerClick directly, as the engine's event system would.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    /// <summary>The data every event carries.</summary>
    public class BaseEventData
    {
        /// <summary>eventSystem may be null (the stand-in has no event system object).</summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    /// <summary>A pointer event: where the pointer is, where it was pressed, its last move.</summary>
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem)
            : base(eventSystem)
        {
        }

        /// <summary>The pointer's current position.</summary>
        public Vector2 position { get; set; }

        /// <summary>Where the pointer was pressed.</summary>
        public Vector2 pressPosition { get; set; }

        /// <summary>The pointer's move since the previous event.</summary>
        public Vector2 delta { get; set; }

        /// <summary>True between the begin and the end of a drag.</summary>
        public bool dragging { get; set; }
    }

    /// <summary>The events an EventTrigger entry can answer.</summary>
    public enum EventTriggerType
    {
        PointerClick,
        BeginDrag,
        Drag,
        EndDrag,
    }

    /// <summary>
    /// Calls the callbacks of its entries for the events it gets. Entries are serialized (copied
    /// by Instantiate); their runtime listeners are not.
    /// </summary>
    public class EventTrigger : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        [SerializeField] private List<Entry> m_Delegates;

        public List<Entry> triggers
        {
            get
            {
                if (null == m_Delegates)
                {
                    m_Delegates = new List<Entry>();
                }
                return m_Delegates;
            }
            set { m_Delegates = value; }
        }

        /// <summary>Entries added while the event runs wait for the next event.</summary>
        private void Execute(EventTriggerType id, BaseEventData eventData)
        {
            List<Entry> entries = triggers;
            int count = entries.Count;
            for (int i = 0; i < count && i < entries.Count; ++i)
            {
                Entry entry = entries[i];
                if (null != entry && entry.eventID == id && null != entry.callback)
                {
                    entry.callback.Invoke(eventData);
                }
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Execute(EventTriggerType.PointerClick, eventData);
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            Execute(EventTriggerType.BeginDrag, eventData);
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            Execute(EventTriggerType.Drag, eventData);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            Execute(EventTriggerType.EndDrag, eventData);
        }
    }

    /// <summary>
    /// The host's pointer. As with the engine, an event goes to the first object from the target
    /// up through its parents that has a handler for it, and there to every active handler
    /// (a Behaviour handler must be enabled). Nothing happens when the target is inactive or a
    /// CanvasGroup on it or above has blocksRaycasts off.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        /// <summary>A tap on target. False when no handler got it.</summary>
        public static bool Click(GameObject target)
        {
            return Click(target, Vector2.zero);
        }

        /// <summary>A tap on target at a position. False when no handler got it.</summary>
        public static bool Click(GameObject target, Vector2 position)
        {
            if (!CanReceive(target))
            {
                return false;
            }
            GameObject handlerObject = FindHandlerObject<IPointerClickHandler>(target);
            if (null == handlerObject)
            {
                return false;
            }
            var data = new PointerEventData(null);
            data.position = position;
            data.pressPosition = position;
            data.delta = Vector2.zero;
            return Send<IPointerClickHandler>(handlerObject, h => h.OnPointerClick(data));
        }

        /// <summary>
        /// A drag on target from one point to another: OnBeginDrag at the press point, then
        /// OnDrag for each of steps equal moves (delta = that move), then OnEndDrag at the end
        /// point (delta zero). One PointerEventData serves the whole drag. False when no handler
        /// got it.
        /// </summary>
        public static bool Drag(GameObject target, Vector2 from, Vector2 to, int steps = 4)
        {
            if (!CanReceive(target))
            {
                return false;
            }
            GameObject handlerObject = FindHandlerObject<IDragHandler>(target)
                ?? FindHandlerObject<IBeginDragHandler>(target)
                ?? FindHandlerObject<IEndDragHandler>(target);
            if (null == handlerObject)
            {
                return false;
            }
            if (steps < 1)
            {
                steps = 1;
            }

            var data = new PointerEventData(null);
            data.pressPosition = from;
            data.position = from;
            data.delta = Vector2.zero;
            data.dragging = true;
            bool handled = Send<IBeginDragHandler>(handlerObject, h => h.OnBeginDrag(data));

            Vector2 previous = from;
            for (int i = 1; i <= steps; ++i)
            {
                Vector2 current = i == steps ? to : Vector2.LerpUnclamped(from, to, (float)i / steps);
                data.position = current;
                data.delta = current - previous;
                previous = current;
                handled |= Send<IDragHandler>(handlerObject, h => h.OnDrag(data));
            }

            data.position = to;
            data.delta = Vector2.zero;
            data.dragging = false;
            handled |= Send<IEndDragHandler>(handlerObject, h => h.OnEndDrag(data));
            return handled;
        }

        private static bool CanReceive(GameObject target)
        {
            if (null == target || !target.activeInHierarchy)
            {
                return false;
            }
            for (Transform t = target.transform; null != t; t = t.parent)
            {
                foreach (CanvasGroup group in t.gameObject.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.blocksRaycasts)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private static bool IsActive(Component c)
        {
            if (null == c)
            {
                return false;
            }
            var behaviour = c as Behaviour;
            return null == behaviour ? c.gameObject.activeInHierarchy : behaviour.isActiveAndEnabled;
        }

        private static GameObject FindHandlerObject<T>(GameObject target) where T : class
        {
            for (Transform t = target.transform; null != t; t = t.parent)
            {
                foreach (Component c in t.gameObject.GetComponents<Component>())
                {
                    if (c is T && IsActive(c))
                    {
                        return t.gameObject;
                    }
                }
            }
            return null;
        }

        /// <summary>Each handler is checked just before its call, so one handler can switch off the next.</summary>
        private static bool Send<T>(GameObject go, Action<T> call) where T : class
        {
            bool sent = false;
            if (null == go)
            {
                return false;
            }
            foreach (Component c in go.GetComponents<Component>())
            {
                T handler = c as T;
                if (null != handler && IsActive(c))
                {
                    call(handler);
                    sent = true;
                }
            }
            return sent;
        }
    }
}
