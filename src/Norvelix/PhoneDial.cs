/*
 * Forwards every tap and every finished swipe on one dial to PuzzlePhone.Process, passing the dial
 * itself. The dial keeps no state of its own beyond its inspector fields. Setup must run before
 * any tap so that the processor is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Norvelix
{
	/// <summary>
	/// Ensures a SwipeableObject is present on the same GameObject.
	/// </summary>
	[RequireComponent(typeof(SwipeableObject))]
	public class PhoneDial : MonoBehaviour, ISwipeListener
	{
		public int m_index;
		public float m_rotationAngle;
		private TapController m_tapController;
		private PuzzlePhone m_processor;

		private void ProcessInput()
		{
			m_processor.Process(this);
		}

		#region ISwipeListener

		/// <summary>
		/// Registers a click handler through an EventTrigger, which is added if missing.
		/// </summary>
		public void Setup(PuzzlePhone processor)
		{
			this.m_processor = processor;

			m_tapController = new TapController(gameObject);
			m_tapController.AddTapEvent(OnTap);
		}
		public void OnStartSwipe(SwipeMovement swipeMov)
		{
		}

		public void OnSwiping(SwipeMovement swipeMov, Vector2 deltaPos)
		{
		}

		public void OnEndSwipe(SwipeMovement swipeMov)
		{
			ProcessInput();
		}

		#endregion
		private void OnTap(BaseEventData baseEvent)
		{
			ProcessInput();
		}

		public void OnHoldSwipe(SwipeMovement swipeMov)
		{
		}
	}
}
