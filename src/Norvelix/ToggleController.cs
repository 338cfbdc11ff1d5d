/*
 * Tracks a set of toggleable units and keeps each unit's toggle flag in step with its membership.
 * SetToggle is called when a unit enters the set and again when it leaves.
 */
using System;
using System.Collections.Generic;

namespace Norvelix
{
	public class ToggleController
	{
		private List<IToggleableUnit> m_toggleables = new List<IToggleableUnit>();

		public List<IToggleableUnit> GetToggleables()
		{
			// Returns the live list, not a copy.
			return m_toggleables;
		}

		public bool Contains(IToggleableUnit unit)
		{
			return m_toggleables.Contains(unit);
		}

		public bool AddToggleable(IToggleableUnit toggleable, bool removeIfExists = true)
		{
			// A unit that is already present is removed when removeIfExists is set, and the method
			// returns false either way.
			if (m_toggleables.Contains(toggleable))
			{
				if (removeIfExists)
				{
					RemoveToggleable(toggleable);
				}
			}
			else
			{
				// A unit that is absent but already flagged is left alone, and false is returned;
				// true means the unit was newly added.
				if (!toggleable.ToggleFlag())
				{
					toggleable.SetToggle();
					m_toggleables.Add(toggleable);

					return true;
				}
			}

			return false;
		}

		public void RemoveToggleable(IToggleableUnit toggleable)
		{
			if (toggleable.ToggleFlag())
			{
				toggleable.SetToggle();
				m_toggleables.Remove(toggleable);
			}
		}

		public void Clear()
		{
			for (int i = 0; i < m_toggleables.Count; i++)
			{
				// No flag check here, because Add only admits units whose flag it has just set.
				m_toggleables[i].SetToggle();
			}
			m_toggleables.Clear();
		}

		public int Count()
		{
			return m_toggleables.Count;
		}
	}
}
