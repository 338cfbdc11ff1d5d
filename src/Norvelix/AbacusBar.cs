/*
 * Runs one abacus row whose beads start on the left side and move one at a time to the side a
 * horizontal swipe points to. A BeadContainer holds the two sides, and it calls OnAdd back with
 * each moved bead. OnAdd animates that bead to its new slot and recomputes whether the left side
 * holds exactly the required count. Setup must run before any swipe, because it builds the
 * container, measures the bar width used for right-side slots and snaps every bead to its left
 * slot.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Norvelix
{
	public class AbacusBar : MonoBehaviour, IBeadContainerListener<AbacusUnit>, ISwipeListener, IPuzzleSolveCondition
	{
		public Image m_barImg;
		private ImageUtil m_imgUtil;
		public List<AbacusUnit> m_abacusUnits = new List<AbacusUnit>();
		private float m_width;
		private float m_unitWidth = 27f;
		public int m_numMustSolveOnLeft;
		private BeadContainer<AbacusUnit> m_beadContainers;
		public SfxComponent m_sfxComponent;

		public void Setup(PuzzleEntity puzzleEntity)
		{
			m_beadContainers = new BeadContainer<AbacusUnit>(m_abacusUnits, this);

			m_imgUtil = new ImageUtil(m_barImg);
			m_width = m_imgUtil.GetWidth();

			for (int i = 0; i < m_abacusUnits.Count; i++)
			{
				m_abacusUnits[i].Setup();
				// Forced snap, so the beads start in their left slots without animating.
				m_abacusUnits[i].SetPos(GetBarOffset(i, 0), true);
			}

			if (null != m_sfxComponent)
			{
				m_sfxComponent.Setup(puzzleEntity.GetGameStarter().GetGameEngine().GetSystem<AudioManager>());
			}
		}

		/// <summary>
		/// Side 0 counts slots from the left edge and side 1 mirrors them from the right edge,
		/// since side also multiplies the bar width. For example, width 300 and index 2 on side 1
		/// gives 300 - 27 * 2 = 246. Only 0 and 1 are meaningful sides.
		/// </summary>
		private Vec2 GetBarOffset(int index, int side)
		{
			if (side == 1)
			{
				index *= -1;
			}

			return new Vec2(m_unitWidth * index + (side * m_width), 0f);
		}

		public void ProcessSwipe(int direction)
		{
			// Add clamps the direction to 0 or 1, so values below 0 target the left and values
			// above 1 the right. The sound below plays even when no bead moves.
			m_beadContainers.Add(direction);

			if (null != m_sfxComponent)
			{
				m_sfxComponent.Play();
			}
		}

		#region IBeadContainerListener implementation

		public void OnAdd(AbacusUnit bead, BeadMovement movement)
		{
			// The bead is null when the source side was empty.
			if (null != bead)
			{
				// The destination index is the side's count after the push, so subtracting 1 gives
				// a zero-based slot; the third bead arriving on the right goes to slot 2.
				var destPos = GetBarOffset(movement.m_destIndex - 1, movement.m_containerIndex);
				bead.SetPos(destPos, false);

				// Exact equality, so moving one bead too many to the left clears the solved flag
				// again.
				m_hasSolved = m_beadContainers.Count(0) == m_numMustSolveOnLeft;
			}
		}

		#endregion

		private bool m_hasSolved;

		#region IPuzzleSolveCondition implementation

		public bool HasSolved()
		{
			return m_hasSolved;
		}

		public void SetSolved()
		{
			m_hasSolved = true;
		}

		#endregion


		#region ISwipeListener implementation

		public void OnStartSwipe(SwipeMovement swipeMov)
		{

		}

		public void OnSwiping(SwipeMovement swipeMov, Vector2 deltaPos)
		{

		}

		public void OnHoldSwipe(SwipeMovement swipeMov)
		{

		}

		public void OnEndSwipe(SwipeMovement swipeMov)
		{
			ProcessSwipe(swipeMov.Horizontal);
		}

		#endregion
	}
}
