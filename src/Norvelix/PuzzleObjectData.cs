/*
 * Serializable wrapper around a list of PuzzleEntityData named m_puzzlePrefabs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
	[System.Serializable]
	public struct PuzzleObjectData
	{	
		public List<PuzzleEntityData> m_puzzlePrefabs;
	}
}
