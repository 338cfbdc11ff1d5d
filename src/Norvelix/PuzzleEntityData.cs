/*
 * Holds the serializable save record for one puzzle entity. The solved flag and the per-generator
 * list are hidden from the inspector because they are filled at runtime. The constructor leaves
 * m_puzzleDatas unset, and PuzzleEntity.GetPuzzleEntityData fills it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Norvelix
{
	[Serializable]
	public class PuzzleEntityData
	{
		public string m_id;
		public string m_prefabName;
		public bool m_isAlwaysAccessible;
		[HideInInspector]
		public bool m_hasSolved;
		[HideInInspector]
		public List<PuzzleGeneratorData> m_puzzleDatas;

		public PuzzleEntityData(string id, string prefabName, bool hasSolved)
		{
			this.m_id = id;
			this.m_prefabName = prefabName;
			this.m_hasSolved = hasSolved;
		}
	}
}
