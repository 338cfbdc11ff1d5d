/*
 * Swipe axes; unlike DragAxis, this adds None with the value -1.
 */
using UnityEngine;

namespace Norvelix
{
	public enum SwipeAxis
	{
		Horizontal = 0,
		Vertical = 1,
        Both = 2,
        None = -1
	}
}
