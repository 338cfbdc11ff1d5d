/*
 * Holds the shared movement state of the raft and each passenger: its RectTransform and OffsetPos.
 * OffsetPos is a sign that the raft and units set to 1 and that FlipOffset negates after each
 * crossing. Moves are tweened through a TransitionUtil kept per instance.
 */
using UnityEngine;

namespace Norvelix
{
	public class LionGazelleData
	{
		public RectTransform RTransform;
		public int OffsetPos;

		private TransitionUtil m_transitionUtil;

		public LionGazelleData(RectTransform rt, int offsetPos)
		{
			this.RTransform = rt;
			this.OffsetPos = offsetPos;

			this.m_transitionUtil = new TransitionUtil();
		}

		public bool IsMoving()
		{
			return m_transitionUtil.IsPlaying(RTransform);
		}

		public void SetPos(Vector2 pos)
		{
			RTransform.anchoredPosition = pos;
		}

		public void SetMove(InterpolationData interpData, DG.Tweening.TweenCallback callback = null)
		{
			m_transitionUtil.SetMove(RTransform, interpData, callback);
		}

		public void FlipOffset()
		{
			this.OffsetPos *= -1;
		}
	}
}
