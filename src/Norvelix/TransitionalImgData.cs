/*
 * Serializable pair of a Sprite and its Vector2 position.
 */
using UnityEngine;

namespace Norvelix
{
	[System.Serializable]
	public struct TransitionalImgData
	{
		public Sprite  Sprt;
		public Vector2 Pos;
    }
}
