/*
 * Receives drag start, move and end, each with the drag position as a Vector2.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IDragListener
    {
        void OnDrag(Vector2 dragPos);
        void OnDragStart(Vector2 dragPos);
        void OnDragEnd(Vector2 dragPos);
    }
}
