/*
 * Wraps the EventTrigger of a GameObject, reusing an existing one or adding one, and registers
 * PointerClick callbacks on it. Each AddTapEvent call adds a separate entry, so registering the
 * same callback twice runs it twice per click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Norvelix
{
	public class TapController
	{
		private EventTrigger m_eventTrigger;

		public TapController(GameObject go)
		{
			m_eventTrigger = go.GetComponent<EventTrigger>();
			if (m_eventTrigger == null)
			{
				m_eventTrigger = go.AddComponent<EventTrigger>();
			}
		}

		public void AddTapEvent(UnityAction<BaseEventData> callback)
		{
			var entry = new EventTrigger.Entry();
			entry.eventID = EventTriggerType.PointerClick;
			entry.callback = new EventTrigger.TriggerEvent();
			entry.callback.AddListener(callback);
			m_eventTrigger.triggers.Add(entry);
		}
	}
}
