/*
 * Runs one draggable animal of the crossing puzzle. Setup records two bank positions: index 0 is
 * the start and index 1 is m_destPos. SetPos snaps between them. OffsetPos is 1 before a crossing
 * and -1 after it, and the unit counts as solved at -1. When a drag ends, the unit boards the raft
 * if it is on the raft's side, a seat is free and it overlaps the raft; otherwise it snaps back to
 * its own bank.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Norvelix
{
	public class LionGazelleUnit : MonoBehaviour, IDragListener, IPuzzleSolveCondition
	{
		public LionGazelleData CommonData;
		public Vector2 m_destPos;
		public int m_unitType;
		private PuzzleLionGazelle m_processor;

		public SfxComponent m_sfxMove;

		#region IPuzzleSolveCondition

		public bool HasSolved()
		{
			return this.CommonData.OffsetPos == -1;
		}

		public void SetSolved()
		{
			// Snaps to the destination and sets the sign, so HasSolved is true at once.
			SetPos(1);
			this.CommonData.OffsetPos = -1;
		}
		#endregion

		List<Vector2> m_positions = new List<Vector2>();

		public void Setup(PuzzleLionGazelle processor, PuzzleEntity puzzleEnt)
		{
			m_processor = processor;

			this.CommonData = new LionGazelleData(GetComponent<RectTransform>(), 1);

			m_positions.Add(CommonData.RTransform.anchoredPosition);
			m_positions.Add(m_destPos);

			if (null != m_sfxMove)
			{
				m_sfxMove.Setup(puzzleEnt.GetGameStarter().GetGameEngine().GetSystem<AudioManager>());
			}
		}

		public void SetPos(int idx)
		{
			// Out-of-range indices are clamped to the two recorded positions, so 5 gives 1. The
			// sound plays on every snap, Reset included.
			idx = Mathf.Clamp(idx, 0, m_positions.Count - 1);
			CommonData.SetPos(m_positions[idx]);

			if (null != m_sfxMove)
			{
				m_sfxMove.Play();
			}
		}

		public void Reset()
		{
			CommonData.OffsetPos = 1;
			SetPos(0);
		}

		private void RemoveFromRaft(int offsetIdx)
		{
			m_processor.Raft.RemovePassenger(this);
			SetPos(offsetIdx);
		}

		#region IDragListener implementation

		public void OnDrag(Vector2 dragPos)
		{
		}

		public void OnDragStart(Vector2 dragPos)
		{
		}

		public void OnDragEnd(Vector2 dragPos)
		{

			// Sign 1 gives bank 0 (start) and sign -1 gives bank 1 (destination).
			var offsetIdx = Mathf.Clamp(CommonData.OffsetPos * -1, 0, 1);

			// Different signs mean the raft is at the other bank.
			if (CommonData.OffsetPos != m_processor.Raft.CommonData.OffsetPos || 
				!m_processor.Raft.CanAddPassenger())
			{
				RemoveFromRaft(offsetIdx);
				return;
			}

			var didIntersect = CommonData.RTransform.WillIntersect(m_processor.Raft.CommonData.RTransform, CommonData.RTransform.anchoredPosition);

			if (didIntersect)
			{
				m_processor.Raft.AddPassenger(this);
			}
			else
			{
				RemoveFromRaft(offsetIdx);
			}
		}

		#endregion
	}

}
