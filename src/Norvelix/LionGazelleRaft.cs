/*
 * Runs the raft of the crossing puzzle, which a tap sends across with one or two passengers. Units
 * board through AddPassenger and are snapped onto free seat offsets. A tap tweens the raft and
 * every passenger to m_destinationPos times the raft's sign, then flips that sign. On arrival each
 * passenger snaps to its bank position and flips its own sign, and the passenger list empties
 * after the last one. When the raft finishes, it asks the processor whether to reset. The raft
 * registers itself as a playability condition so that taps and skips are refused while it counts
 * as moving.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Norvelix
{
	public class LionGazelleRaft : MonoBehaviour, IPuzzlePlayabilityCondition
	{
		private const int MIN_PASSENGERS = 1;
		private const int MAX_PASSENGERS = 2;
		public float m_destinationPos;
		public TweenData m_tweenData;
		private Vector2 m_originPos;
		public List<Vector2> m_deployPosOffsets = new List<Vector2>();
		private TransitionUtil m_transitionUtil = new TransitionUtil();
		public LionGazelleData CommonData;

		public SfxComponent m_sfxMove;

		private TapController m_tapController;
		private List<LionGazelleUnit> m_passengers = new List<LionGazelleUnit>();
		private PuzzleLionGazelle m_processor;
		private IPuzzleChecker m_puzzleChecker;

		#region IPuzzlePlayabilityCondition

		public bool CanPlayPuzzle()
		{
			return !m_transitionUtil.IsPlaying(CommonData.RTransform);
		}
		#endregion

		public void Setup(PuzzleLionGazelle processor, IPuzzleChecker puzzleChecker, PuzzleEntity puzzleEnt)
		{
			m_tapController = new TapController(gameObject);
			m_tapController.AddTapEvent(OnTap);

			// Every crossing starts with sign 1, and the origin is kept so that Reset can return
			// here.
			this.CommonData = new LionGazelleData(GetComponent<RectTransform>(), 1);
			m_originPos = CommonData.RTransform.anchoredPosition;

			this.m_processor = processor;

			this.m_puzzleChecker = puzzleChecker;
			m_puzzleChecker.AddPlayabilityCondition(this);

			if (null != m_sfxMove)
			{
				m_sfxMove.Setup(puzzleEnt.GetGameStarter().GetGameEngine().GetSystem<AudioManager>());
			}
		}

		/// <summary>
		/// A passenger takes the first seat that no one aboard holds, so m_deployPosOffsets needs at
		/// least MAX_PASSENGERS entries.
		/// </summary>
		public void AddPassenger(LionGazelleUnit passenger)
		{
			if (!m_passengers.Contains(passenger))
			{
				// Each passenger's position is compared with raft position plus offset using
				// Unity's Vector2 equality. For example, with offsets (-30,0) and (30,0) and one
				// passenger at raft+(-30,0), the result is seat 1. The search runs before the Add
				// below so the newcomer is not counted.
				var seat = m_deployPosOffsets.FindIndex(offset => !m_passengers.Exists(p => p.CommonData.RTransform.anchoredPosition == CommonData.RTransform.anchoredPosition + offset));
				m_passengers.Add(passenger);

				var deployPos = CommonData.RTransform.anchoredPosition + m_deployPosOffsets[seat];
				passenger.CommonData.SetPos(deployPos);
			}
		}

		public bool RemovePassenger(LionGazelleUnit unit)
		{
			return m_passengers.Remove(unit);
		}

		public bool CanAddPassenger()
		{
			return m_passengers.Count < MAX_PASSENGERS;
		}

		public void Reset()
		{
			Debug.Log("reset raft");
			// Sign and position go back together so the next tap heads for the destination side
			// again.
			CommonData.OffsetPos = 1;
			this.CommonData.SetPos(m_originPos);
		}

		private void OnTap(BaseEventData baseEvent)
		{
			if (!m_puzzleChecker.CanPlay())
			{
				return;
			}

			// An empty raft does not move on tap.
			if (m_passengers.Count >= MIN_PASSENGERS)
			{
				// The x target follows the raft's sign: 200 with sign 1 goes to 200, and after the
				// flip it goes to -200. Passengers share this target, so they travel to the same
				// point.
				var interpData = new InterpolationData(new Vec2(m_destinationPos * CommonData.OffsetPos, 0f), m_tweenData);
				for (int i = 0; i < m_passengers.Count; i++)
				{
					// The sign is captured before any flip. Clamp maps 1 to bank index 1
					// (destination) and -1 to index 0 (origin).
					var curOffPos = m_passengers[i].CommonData.OffsetPos;
					// A per-iteration copy so each callback sees its own index rather than the
					// shared loop variable.
					var idx = i;
					m_passengers[i].CommonData.SetMove(interpData, () =>
					{
						m_passengers[idx].SetPos(Mathf.Clamp(curOffPos, 0, 1));
						m_passengers[idx].CommonData.FlipOffset();

						//clear after last passenger gets off at destination
						if (idx == m_passengers.Count - 1)
						{
							m_passengers.Clear();
						}
					});
				}

				CommonData.SetMove(interpData, () =>
				{
					m_processor.CheckShouldReset();
				});
				
				// Flipped right after the tween starts, so during the move the sign already names
				// the arrival side.
				CommonData.FlipOffset();

				if (null != m_sfxMove)
				{
					m_sfxMove.Play();
				}
			}
		}
	}
}
