/*
 * Rubik-style slide rules: a swipe shifts the whole row or column of the swiped tile by one slot,
 * and the tile pushed off the leading end re-enters at the other end. m_grid holds the row count
 * at ROW and the column count at COL, and Setup places the units on that grid column by column.
 * StartSwipeUnit orders the line along the swipe, EndSwipeUnit rotates the slots, and Reset
 * returns every tile to its starting slot. The puzzle is solved only when every tile is on its
 * desired cell.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    public class SlideRubicProcessor : MonoBehaviour, IPuzzleSolveCondition, ISlideBlocksProcessor
    {
        public List<GameObject> m_slideObjs = new List<GameObject>();
        private List<ISlideBlocksUnit> m_slideUnits = new List<ISlideBlocksUnit>();
        private List<ISlideBlocksUnit> m_onSlidingUnits = new List<ISlideBlocksUnit>();
        public List<int> m_grid = new List<int>();

        private int m_axis = -1;
        private int m_direction = -1;
        private bool m_canProcess = false;
        private const int ROW = 0;
        private const int COL = 1;

        public SfxComponent m_sfxSlide;

        public bool HasSolved()
        {
            for (int i = 0; i < m_slideUnits.Count; ++i)
            {
                if (!m_slideUnits[i].IsPlacedCorrectly())
                {
                    return false;
                }
            }

            return true;
        }

        public void SetSolved()
        {
            for(int i = 0; i < m_slideUnits.Count; ++i)
            {
                m_slideUnits[i].SetSolved();
            }
        }

        public void Setup(PuzzleEntity puzzleEnt)
        {
            for (int i = 0; i < m_slideObjs.Count; ++i)
            {
                var unit = m_slideObjs[i].GetComponent<ISlideBlocksUnit>();
                if (unit != null)
                {
                    m_slideUnits.Add(unit);
                }
                else
                {
                    Debug.LogError(m_slideObjs[i].name + " is not a ISlideBlocksUnit!");
                }
            }

            int idx = 0;
            // Unit idx gets r = idx % m_grid[ROW] and c = idx / m_grid[ROW]. At least m_grid[ROW]
            // × m_grid[COL] units must have been found.
            for(int c = 0; c < m_grid[COL]; ++c)
            {
                for(int r = 0; r < m_grid[ROW]; ++r)
                {
                    m_slideUnits[idx].Setup(this, r, c);
                    ++idx;
                }
            }

            if (null != m_sfxSlide)
            {
                m_sfxSlide.Setup(puzzleEnt.GetGameStarter().GetGameEngine().GetSystem<AudioManager>());
            }
        }

        public void StartSwipeUnit(SwipeMovement swipeMov, ISlideBlocksUnit unit)
        {
            m_axis = swipeMov.AxisIndex;
            int sign = (m_axis == 0) ? 1 : -1;
            m_direction = swipeMov.Axis[m_axis] * sign;
            

            var unitDat = unit.GetSlideBlocksData();
            var onSlideUnits =
                new List<ISlideBlocksUnit>(m_slideUnits.FindAll(x => x.GetSlideBlocksData().Grid[m_axis] == unitDat.Grid[m_axis]));

            // Collects the whole line in swipe order. With 4 tiles across, direction +1 walks 0,
            // 1, 2, 3, and direction -1 starts at 3 and walks 3, 2, 1, 0, stopping at -1.
            int startIdx = m_direction == 1 ? 0 : m_grid[1 - m_axis] - 1;
            int endIdx = startIdx == 0 ? m_grid[1 - m_axis] : -1;

            while(startIdx != endIdx)
            {
                m_onSlidingUnits.Add(onSlideUnits.Find(x => x.GetSlideBlocksData().Grid[1 - m_axis] == startIdx));
                startIdx += m_direction;
            }

            m_canProcess = m_onSlidingUnits.Count > 0;
        }

        public void SwipingUnit(SwipeMovement swipeMov)
        {
        }

        public void EndSwipeUnit()
        {
            if (m_canProcess)
            {
                if(null != m_sfxSlide)
                {
                    m_sfxSlide.Play();
                }

                // Slot of the first tile in swipe order, saved before the loop overwrites it. The
                // last tile re-enters at this slot.
                var pivotLoc = m_onSlidingUnits[0].GetSlideBlocksData();

                for (int i = 0; i < m_onSlidingUnits.Count; ++i)
                {
                    if (i < m_onSlidingUnits.Count - 1)
                    {
                        m_onSlidingUnits[i].SetSlideTo(m_onSlidingUnits[i + 1].GetSlideBlocksData());
                    }
                    else
                    {
                        var fromPos = pivotLoc.Pos;
                        // The entry point lies one tile size beyond that slot along the axis. For
                        // example, when a row moves right starting from column 0, the wrapped tile
                        // starts one width left of column 0 and tweens in. fromPos is a Vector2
                        // copy, so pivotLoc.Pos is unchanged.
                        int direction = m_axis == 0 ? -m_direction : m_direction;
                        fromPos[m_axis] = pivotLoc.Pos[m_axis] + m_onSlidingUnits[i].GetSize()[m_axis] * direction;
                        m_onSlidingUnits[i].SetSlideFrom(pivotLoc, fromPos);
                    }
                }

                ClearProcess();
            }
        }

        private void ClearProcess()
        {
            m_onSlidingUnits.Clear();
            m_canProcess = false;
            m_axis = -1;
            m_direction = -1;
        }

        public void Reset()
        {
            for (int i = 0; i < m_slideUnits.Count; ++i)
            {
                m_slideUnits[i].Reset();
            }
        }
    }
}
