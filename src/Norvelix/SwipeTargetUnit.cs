/*
 * A block that, while idle, probes further along m_offset on each update and then glides to the
 * last free spot. It counts as solved once it passes m_winPos on the chosen axis.
 * PuzzleSwipeBlocks drives it: IsSwiping is true whenever no glide is running, and GetCandidatePos
 * gives the probe position for the collision test. SwipeToCandidatePos extends the probe or starts
 * a glide, and Update then lerps toward the target.
 */
using UnityEngine;

namespace Norvelix
{
    public class SwipeTargetUnit : MonoBehaviour, IPuzzleSolveCondition, ISwipeBlocksUnit
    {
        public Vector2 m_offset = new Vector2 (0, -15);
        public Vector2 m_winPos = new Vector2(0, -470);
        public int m_axis;
        private RectTransform m_rectTransform;
        private bool m_isMoving = false;
        private float m_moveCounter = 0;
        private Vector2 m_toPos;
        private Vector2 m_deltaPos;
        private Vector2 m_originPos;

        public bool HasSolved()
        {
            // m_axis indexes the Vector2, 0 for x and 1 for y; with the defaults the target must
            // go below y -470.
            return m_rectTransform.anchoredPosition[m_axis] < m_winPos[m_axis];
        }

        public void SetSolved()
        {
            Vector2 pos = m_rectTransform.anchoredPosition;
            pos[m_axis] = m_winPos[m_axis];
            m_rectTransform.anchoredPosition = pos;
        }

        public void Setup(PuzzleEntity puzzleEnt)
        {
            m_rectTransform = GetComponent<RectTransform>();
            m_originPos = m_rectTransform.anchoredPosition;
            ResetBlocksUnit();
        }

        public RectTransform GetRectTransform()
        {
            return m_rectTransform;
        }

        public Vector2 GetCandidatePos()
        {
            return m_rectTransform.anchoredPosition + m_deltaPos;
        }

        public void SwipeToCandidatePos(bool flag)
        {
            if (flag)
            {
                // With the default offset (0, -15), each free probe extends the delta by one step:
                // -30, then -45, and so on.
                m_deltaPos += m_offset;

                // Reaching past the win line also starts a glide. From y -400, a delta of -75
                // tests -475, which is below -470, so the target moves to -460.
                if(m_rectTransform.anchoredPosition[m_axis] + m_deltaPos[m_axis] < m_winPos[m_axis])
                {
                    MoveTarget();
                }
            }
            else if (m_deltaPos != m_offset)
            {
                MoveTarget();
            }
        }

        public bool IsSwiping()
        {
            return !m_isMoving;
        }

        public void ResetBlocksUnit()
        {
            m_rectTransform.anchoredPosition = m_originPos;
            m_deltaPos = m_offset;
            m_isMoving = false;
            m_moveCounter = 0;
        }

        private void MoveTarget()
        {
            m_isMoving = true;
            m_toPos = m_rectTransform.anchoredPosition + m_deltaPos - m_offset;
        }

        private void Update()
        {
            // Once the position passes the win line, this branch stops running with m_isMoving
            // still set, so IsSwiping reports false and probing ends.
            if (m_isMoving && !HasSolved())
            {
                // Dividing by 1.5 makes the counter reach 1 in about 1.5 s.
                m_moveCounter += Time.deltaTime/1.5f;

                m_rectTransform.anchoredPosition = Vector2.Lerp(m_rectTransform.anchoredPosition, m_toPos, m_moveCounter);
                if (m_moveCounter > 1)
                {
                    m_deltaPos = m_offset;
                    m_isMoving = false;
                    m_moveCounter = 0;
                }
            }
        }
    }
}
