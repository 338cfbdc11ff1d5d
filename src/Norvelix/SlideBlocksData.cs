/*
 * Slot of a sliding tile: Grid holds the row and column as a two-element list [r, c], and Pos
 * holds the slot's anchored position.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Norvelix
{
    public struct SlideBlocksData
    {
        public List<int> Grid;
        public Vector2 Pos;

        public SlideBlocksData(int r, int c, Vector2 pos)
        {
            var tempGrid = new List<int>();
            tempGrid.Add(r);
            tempGrid.Add(c);
            Grid = tempGrid;
            Pos = pos;
        }
    }
}
