/*
 * Serializable snapshot of position, rotation and scale as Vector3 values.
 */
using UnityEngine;

namespace Norvelix
{
	[System.Serializable]
	public struct TransformSnapData
	{
		public Vector3 Pos;
		public Vector3 Rot;
		public Vector3 Scale;

    }
}
