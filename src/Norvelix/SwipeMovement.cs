using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// One swipe as its listeners see it. The direction is fixed when the swipe starts; Delta keeps
    /// following the pointer from where it was pressed.
    /// </summary>
    public class SwipeMovement
    {
        private int[] m_axis = new int[2];
        private int m_axisIndex;
        private Vector2 m_delta;

        /// <summary>
        /// The direction on each axis, -1, 0 or 1: index 0 is x (1 is right), index 1 is y (1 is up).
        /// </summary>
        public IList<int> Axis
        {
            get { return System.Array.AsReadOnly(m_axis); }
        }

        /// <summary>
        /// The axis the swipe mostly goes along: 0 for x, 1 for y. A diagonal counts as x.
        /// </summary>
        public int AxisIndex
        {
            get { return m_axisIndex; }
        }

        /// <summary>
        /// The x direction: 1 right, -1 left, 0 straight up or down.
        /// </summary>
        public int Horizontal
        {
            get { return m_axis[0]; }
        }

        /// <summary>
        /// The pointer's move since it was pressed.
        /// </summary>
        public Vector2 Delta
        {
            get { return m_delta; }
        }

        /// <summary>
        /// Starts a swipe whose pointer has moved by delta since the press, which sets the
        /// direction. For example (30, -5) gives Axis (1, -1) and AxisIndex 0.
        /// </summary>
        public SwipeMovement(Vector2 delta)
        {
            m_delta = delta;
            m_axis[0] = System.Math.Sign(delta.x);
            m_axis[1] = System.Math.Sign(delta.y);
            m_axisIndex = Mathf.Abs(delta.x) >= Mathf.Abs(delta.y) ? 0 : 1;
        }

        /// <summary>
        /// Follows the pointer without changing the direction.
        /// </summary>
        public void SetDelta(Vector2 delta)
        {
            m_delta = delta;
        }
    }
}
