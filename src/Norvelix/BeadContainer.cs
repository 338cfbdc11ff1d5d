/*
 * Keeps items in two stacks and moves one item per call from one stack onto the other. Each move
 * is reported to the listener. Stack 0 starts with every given item and stack 1 starts empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
	public struct BeadMovement
	{
		public int m_containerIndex;
		public int m_destIndex;

		public BeadMovement(int idx, int dest)
		{
			this.m_containerIndex = idx;
			this.m_destIndex = dest;
		}
	}

	public class BeadContainer<T>
	{
		private IBeadContainerListener<T> m_listener;
		private List<Stack<T>> m_containers = new List<Stack<T>>();

		public BeadContainer(List<T> contents, IBeadContainerListener<T> listener = null)
		{
			// The Stack constructor pushes in list order, so the last list item is on top and
			// leaves first.
			m_containers.Add(new Stack<T>(contents));
			m_containers.Add(new Stack<T>());

			this.m_listener = listener;
		}

		public void Add(int containerIndex)
		{
			// Any index is clamped, so a negative index means stack 0 and anything above 1 means
			// stack 1.
			var destIdx = Mathf.Clamp(containerIndex, 0, 1);
			var srcIdx = destIdx == 0 ? 1 : 0;
			var fromCount = m_containers[srcIdx].Count;

			if (fromCount == 0)
			{
				// An empty source is still reported, with default(T) and -1 indices, so the
				// listener can ignore it.
				m_listener.OnAdd(default(T), new BeadMovement(-1, -1));

				return;
			}

			m_containers[destIdx].Push(m_containers[srcIdx].Pop());
			// The destination index reported is the new count, which is 1-based.
			m_listener.OnAdd(m_containers[destIdx].Peek(), new BeadMovement(destIdx, m_containers[destIdx].Count));
		}

		public int Count(int containerIndex)
		{
			var idx = Mathf.Clamp(containerIndex, 0, 1);
			return m_containers[idx].Count;
		}
	}
}
