/*
 * Serializable value types that describe tween-based transitions, using DOTween's Ease and Loop
 * enums. TweenData holds one tween's timing. Each property struct pairs a target value with a
 * TweenData. TransitionData groups the fade, movement, scale, rotation and colour parts under an
 * id, with a flag for each. The GetTotalDuration methods work out how long a tween, a movement
 * path or a whole transition lasts, counting the delay once per loop.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Norvelix {

	[System.Serializable]
	public struct LoopData {
		public int m_loopCount;
		public Loop m_loopType;
		/// <summary>
		/// The loop type defaults to Loop.Restart.
		/// </summary>
		public LoopData (int count) {
			m_loopCount = count;
			m_loopType = Loop.Restart;
		}
		public LoopData (int count, Loop loopType) {
			m_loopCount = count;
			m_loopType = loopType;
		}


	}

	[System.Serializable]
	public struct TweenData {
		public TweenType m_tweenType;
		public Ease m_easeType;
		public float m_duration;
		public float m_delay;
		public LoopData m_loop;

		/// <summary>
		/// A To tween with Ease.Unset, no delay and a loop count of zero.
		/// </summary>
		public TweenData (float duration) {
			m_tweenType = TweenType.To;
			m_easeType = Ease.Unset;
			m_duration = duration;
			m_delay = 0.0f;
			m_loop = new LoopData(0);
		}

		public TweenData (float duration, float delay) {
			m_tweenType = TweenType.To;
			m_easeType = Ease.Unset;
			m_duration = duration;
			m_delay = delay;
			m_loop = new LoopData(0);	
		}

		public TweenData (TweenType tweenType, Ease easeType, float duration, float delay, LoopData loop) {
			m_tweenType = tweenType;
			m_easeType = easeType;
			m_duration = duration;
			m_delay = delay;
			m_loop = loop;
		}
		/// <summary>
		/// A loop count of n plays n + 1 times. For example, duration 0.5, delay 0.1 and loop count
		/// 2 give 0.6 × 3 = 1.8.
		/// </summary>
		public float GetTotalDuration () {
			return (m_duration + m_delay) * (m_loop.m_loopCount + 1);
		}
	}

	[System.Serializable]
	public struct InterpolationData {
		public List<Vec2> m_points;
		public List<TweenData> m_tweens;
		/// <summary>
		/// Wraps a single point and a single tween into one-element lists.
		/// </summary>
		public InterpolationData (Vec2 point, TweenData tween) {
			m_points = new List<Vec2>() {point};
			m_tweens = new List<TweenData>() {tween};
		}
		/// <summary>
		/// Copies both lists, so later changes to the caller's lists don't reach this struct.
		/// </summary>
		public InterpolationData (List<Vec2> points, List<TweenData> tweens) {
			m_points = new List<Vec2>(points);
			m_tweens = new List<TweenData>(tweens);
		}
		/// <summary>
		/// Adds the tweens' totals as if they run in sequence. For example, tweens of 1.0 and 0.5
		/// give 1.5.
		/// </summary>
		public float GetTotalDuration () {
			float result = 0;
			foreach (TweenData tween in m_tweens) {
				result += tween.GetTotalDuration();
			}
			return result;
		}
	}

	[System.Serializable]
	public struct FadeData {
		public float m_alpha;
		public TweenData m_tween;
		/// <summary>
		/// Keeps the given alpha, with a zero-length tween.
		/// </summary>
		public FadeData (float alpha) {
			m_alpha = alpha;
			m_tween = new TweenData(0);
		}
		public FadeData (float alpha, TweenData tween) {
			m_alpha = alpha;
			m_tween = tween;
		}

	}
	[System.Serializable]
	public struct ScaleData {
		public Vec2 m_scale;
		public TweenData m_tween;
		public ScaleData (Vec2 scale, TweenData tween) {
			m_scale = scale;
			m_tween = tween;
		}
	}
	[System.Serializable]
	public struct RotationData {
		public float m_rotation;
		public TweenData m_tween;
		public RotationData (float rot, TweenData tween) {
			m_rotation = rot;
			m_tween = tween;
		}
	}
	
	[System.Serializable]
	public struct ColorData {
		public Color m_color;
		public TweenData m_tween;
		public ColorData (Color color, TweenData tween) {
			m_color = color;
			m_tween = tween;
		}
	}
	[System.Serializable]
	public struct ShakeRotationData {
		public float m_strength;
		public int m_vibrato;
		public TweenData m_tween;
		public ShakeRotationData (float strength, int vibrato, TweenData tween) {
			m_strength = strength;
			m_vibrato = vibrato;
			m_tween = tween;
		}
	}

	[System.Serializable]
	public struct TransitionData {
		public string m_transitionId;
		public bool m_hasFade;
		public FadeData m_fade;
		public bool m_hasMovement;
		public InterpolationData m_movement;
		public bool m_hasScale;
		public ScaleData m_scale;
		public bool m_hasRotation;
		public RotationData m_rotation;
		public bool m_hasColor;
		public ColorData m_color;

		public TransitionData (
			string transitionId,
			bool hasFade,
			FadeData fade,
			bool hasMovement,
			InterpolationData movement,
			bool hasScale,
			ScaleData scale,
			bool hasRotation,
			RotationData rotation,
			bool hasColor,
			ColorData color) {
			// An empty id logs an error and leaves the whole struct at its defaults, with every
			// flag false and every part zeroed.
			if (string.IsNullOrEmpty(transitionId)) {
				Debug.LogError("transition id cant be empty!");
				this = new TransitionData();
				return;
			}
			m_transitionId = transitionId;
			m_hasFade = hasFade;
			m_fade = fade;
			m_hasMovement = hasMovement;
			m_movement = movement;
			m_hasScale = hasScale;
			m_scale = scale;
			m_hasRotation = hasRotation;
			m_rotation = rotation;
			m_hasColor = hasColor;
			m_color = color;
		}

		/// <summary>
		/// Compares only fade, scale and movement, and ignores the has-flags. For example, fade
		/// 0.3, scale 1.0 and movement 0.8 give 1.0.
		/// </summary>
		public float GetTotalTransitionTime () {
			return Mathf.Max(Mathf.Max(m_fade.m_tween.GetTotalDuration(), m_scale.m_tween.GetTotalDuration()), m_movement.GetTotalDuration());
		}
	}

}
