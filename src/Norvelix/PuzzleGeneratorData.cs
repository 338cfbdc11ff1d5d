/*
 * Holds the serializable record for one generator: the id PuzzleEntity uses as a dictionary key
 * and to match saved data, and a solved flag hidden from the inspector.
 */
using UnityEngine;
using System;

namespace Norvelix
{
	[Serializable]
	public class PuzzleGeneratorData
	{
		public string m_id;
		[HideInInspector]
		public bool m_hasSolved;

		public PuzzleGeneratorData(string id, bool hasSolved)
		{
			this.m_id = id;
			this.m_hasSolved = hasSolved;
		}
	}
}
