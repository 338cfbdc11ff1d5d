/*
 * Drag axes: Horizontal (0), Vertical (1), or Both (2).
 */
using UnityEngine;

namespace Norvelix
{
	public enum DragAxis
	{
        Horizontal = 0,
        Vertical = 1,
        Both = 2
    }
}
