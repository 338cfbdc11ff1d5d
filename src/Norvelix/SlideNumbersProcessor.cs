/*
 * Sliding-number rules: tiles move only into the empty pivot tile of their row or column. Setup
 * assigns grid coordinates to the units. StartSwipeUnit finds the tiles between the swiped tile
 * and the pivot in the swipe direction, and EndSwipeUnit shifts those tiles one slot toward the
 * pivot while the pivot jumps to the swiped tile's old slot. The puzzle counts as solved when
 * every non-pivot tile sits on its desired cell.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    public class SlideNumbersProcessor : MonoBehaviour, IPuzzleSolveCondition, ISlideBlocksProcessor
    {
        public List<GameObject> m_slideObjs = new List<GameObject>();
        private List<ISlideBlocksUnit> m_slideUnits = new List<ISlideBlocksUnit>();
        private List<ISlideBlocksUnit> m_onSlidingUnits = new List<ISlideBlocksUnit>();
        private ISlideBlocksUnit m_pivotUnit;

        public int m_row;
        public int m_col;

        private int m_axis = -1;
        private bool m_canProcess = false;

        public SfxComponent m_sfxSlide;

        public bool HasSolved()
        {
            for (int i = 0; i < m_slideUnits.Count; ++i)
            {
                if (!m_slideUnits[i].IsPivot() && !m_slideUnits[i].IsPlacedCorrectly())
                {
                    return false;
                }
            }

            return true;
        }

        public void SetSolved()
        {
            for (int i = 0; i < m_slideUnits.Count; ++i)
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

            // Coordinates are handed out column by column, so unit idx gets r = idx % m_row and c
            // = idx / m_row. With m_row = 3, unit 4 gets r = 1 and c = 1. At least m_row × m_col
            // units must have been found.
            int idx = 0;
            for (int c = 0; c < m_col; ++c)
            {
                for (int r = 0; r < m_row; ++r)
                {
                    m_slideUnits[idx].Setup(this, r, c);
                    ++idx;
                }
            }

            if(null != m_sfxSlide)
            {
                m_sfxSlide.Setup(puzzleEnt.GetGameStarter().GetGameEngine().GetSystem<AudioManager>());
            }
        }

        public void StartSwipeUnit(SwipeMovement swipeMov, ISlideBlocksUnit unit)
        {
            m_axis = swipeMov.AxisIndex;
            // Vertical swipes are sign-flipped, so direction is the step along the grid index that
            // the swipe points to.
            int sign = (m_axis == 0) ? 1 : -1;
            int direction = swipeMov.Axis[m_axis] * sign;

            var unitDat = unit.GetSlideBlocksData();
            var onSlideUnits =
                new List<ISlideBlocksUnit>(m_slideUnits.FindAll(x => x.GetSlideBlocksData().Grid[m_axis] == unitDat.Grid[m_axis]));
            m_pivotUnit = onSlideUnits.Find(x => x.IsPivot());

            if(m_pivotUnit != null)
            {
                var pivotPos = m_pivotUnit.GetSlideBlocksData();
                // Slides only if the pivot lies on the side the swipe points to. For example, with
                // the swiped tile at column 1, the pivot at column 3 and direction +1, Sign(2) =
                // 1, so the tiles at columns 1 and 2 are collected. If there is no pivot in the
                // line, or the pivot is behind the tile, m_canProcess stays false.
                if (System.Math.Sign(pivotPos.Grid[1 - m_axis] - unitDat.Grid[1 - m_axis]) == direction)
                {
                    int unitAx = unitDat.Grid[1 - m_axis];
                    int pivotAx = m_pivotUnit.GetSlideBlocksData().Grid[1 - m_axis];
                    while (unitAx != pivotAx)
                    {
                        m_onSlidingUnits.Add(onSlideUnits.Find(x => x.GetSlideBlocksData().Grid[1 - m_axis] == unitAx));
                        unitAx += direction;
                    }

                    m_canProcess = true;
                }
            }
        }

        public void SwipingUnit(SwipeMovement swipeMov)
        {
        }

        public void EndSwipeUnit()
        {
            if (m_canProcess)
            {
                if (null != m_sfxSlide)
                {
                    m_sfxSlide.Play();
                }

                // The first unit's slot is saved before the loop overwrites it, because the pivot
                // moves there last.
                var pivotData = m_onSlidingUnits[0].GetSlideBlocksData();

                for (int i = 0; i < m_onSlidingUnits.Count; ++i)
                {
                    // Ascending order reads unit i + 1's slot before that unit has moved. In the
                    // example above, tile 1 goes to column 2, tile 2 goes to column 3, and the
                    // pivot goes to column 1.
                    if (i < m_onSlidingUnits.Count - 1)
                    {
                        m_onSlidingUnits[i].SetSlideTo(m_onSlidingUnits[i + 1].GetSlideBlocksData());
                    }
                    else
                    {
                        m_onSlidingUnits[i].SetSlideTo(m_pivotUnit.GetSlideBlocksData());
                    }
                }

                m_pivotUnit.SetSlideTo(pivotData);

                ClearProcess();
            }
        }

        private void ClearProcess()
        {
            m_onSlidingUnits.Clear();
            m_pivotUnit = null;
            m_canProcess = false;
            m_axis = -1;
        }
    }
}
