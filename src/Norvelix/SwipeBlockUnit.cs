/*
 * A draggable block that turns swipe events into a pending move. Swipe callbacks set the swiping
 * flag and fill m_moveCandidatePos along the configured axis. PuzzleSwipeBlocks reads
 * GetCandidatePos, checks it for collisions and calls SwipeToCandidatePos, which applies and
 * clears the move only when it is allowed. Setup must run first, because it records the origin
 * used by every reset.
 */
using UnityEngine;

namespace Norvelix
{
    public class SwipeBlockUnit : MonoBehaviour, ISwipeListener, ISwipeBlocksUnit
    {
        public SwipeAxis m_swipeAxis;
        private int m_swipeAx;
        public RectTransform m_rectTransform;
        private bool m_isSwiping;
        private Vector2 m_moveCandidatePos;
        private float m_maxMagnitude = 200;
        private Vector2 m_originPos;
        public SfxComponent m_sfxComponent;

        public void Setup(PuzzleEntity puzzleEntity)
        {
            // The origin must be captured before ResetBlocksUnit, which writes it back to the
            // anchored position.
            m_originPos = m_rectTransform.anchoredPosition;
            ResetBlocksUnit();
            // For single-axis swipes, the enum's integer value is used as the Vector2 component
            // index, where only 0 and 1 are valid.
            m_swipeAx = System.Convert.ToInt32(m_swipeAxis);

            if(null != m_sfxComponent)
            {
                m_sfxComponent.Setup(puzzleEntity.GetGameStarter().GetGameEngine().GetSystem<AudioManager>());
            }
        }

        public RectTransform GetRectTransform()
        {
            return m_rectTransform;
        }

        public Vector2 GetCandidatePos()
        {
            return m_rectTransform.anchoredPosition + m_moveCandidatePos;
        }

        public void SwipeToCandidatePos(bool flag)
        {
            // A refused move keeps its candidate, so it is retried on later updates until a swipe
            // event overwrites it.
            if (flag)
            {
                m_rectTransform.anchoredPosition += m_moveCandidatePos;
                m_moveCandidatePos = Vector2.zero;
            }
        }

        public bool IsSwiping()
        {
            return m_isSwiping;
        }

        public void ResetBlocksUnit()
        {
            m_rectTransform.anchoredPosition = m_originPos;
            m_isSwiping = false;
            m_moveCandidatePos = Vector2.zero;
        }

        public void OnStartSwipe(SwipeMovement swipeMov)
        {
            m_isSwiping = true;
        }

        public void OnSwiping(SwipeMovement swipeMov , Vector2 deltaPos)
        {
            // The block follows the pointer's move since the last event, capped at 200 units.
            Vector2 movePos = Vector2.ClampMagnitude(deltaPos, m_maxMagnitude);

            if(m_swipeAxis == SwipeAxis.Both)
            {
                Vector2 tempPos = Vector2.zero;
                // On both axes the larger component wins and the other is zeroed, so the block
                // moves straight. For example, delta (30, -10) gives (30, 0), and a tie such as
                // (5, 5) gives (0, 5).
                tempPos.x = Mathf.Abs(movePos.x) > Mathf.Abs(movePos.y) ? movePos.x : 0;
                tempPos.y = tempPos.x != 0 ? 0 : movePos.y;

                m_moveCandidatePos = tempPos;
            }
            else if (m_swipeAxis != SwipeAxis.None)
            {
                // Only the chosen component is written; the other stays zero, because every reset
                // and every applied move clears the whole vector.
                m_moveCandidatePos[m_swipeAx] = movePos[m_swipeAx];
            }
        }

        public void OnEndSwipe(SwipeMovement swipeMov)
        {
            m_isSwiping = false;
            m_moveCandidatePos = Vector2.zero;
            if(null != m_sfxComponent)
            {
                m_sfxComponent.Play();
            }
        }

        public void OnHoldSwipe(SwipeMovement swipeMov)
        {
            
        }
    }
}
