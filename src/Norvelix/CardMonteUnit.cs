/*
 * Makes one card that can show either of two faces and slide to another slot. SetFlip scales one
 * face image to full size and the other to zero. Swap tweens the card to the position it is given
 * and stores that position as its current swap data. A tap forwards the card to the processor set
 * in Setup, which polls IsFlipping and IsSwapping to wait for the animations.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Norvelix
{
	public struct CardMonteSwapData {
		public Vector2 Pos;
		public CardMonteSwapData( Vector2 pos ) {
			Pos = pos;
		}
	}

	public class CardMonteUnit : MonoBehaviour, ISwappablePuzzleUnit< CardMonteSwapData >
	{
		public List<Image> m_images = new List<Image>();
		public RectTransform m_rectTransform;
		public bool m_isTarget;

		private CardMonteSwapData m_cardData;

		private TransitionUtil m_transitionUtil = new TransitionUtil();
		public TweenData m_swapTweenData;
		public TweenData m_flipTweenData;
		private bool m_isSwapping;
		private TapController m_tapController;
		private CardMonteProcessor m_processor;

		void OnTap( BaseEventData baseEvent )
		{
			m_processor.Process( this );
		}

		public void SetFlip( bool isOpen )
		{
			// m_images[1] is the open face and m_images[0] the closed one, so the list needs at
			// least two images. For example, isOpen true gives indexOpen 1 and indexClosed 0.
			int indexOpen = isOpen ? 1 : 0;
			int indexClosed = 1 - indexOpen;
			m_transitionUtil.SetScale( m_images[indexOpen].rectTransform, new ScaleData( new Vec2( 1f, 1f ), m_flipTweenData ) );
			m_transitionUtil.SetScale( m_images[indexClosed].rectTransform, new ScaleData( new Vec2( 0f, 0f ), m_flipTweenData ) );
		}

		public bool IsFlipping()
		{
			for ( int i = 0; i < m_images.Count; i++ )
			{
				if ( m_transitionUtil.IsPlaying( m_images[i] ) )
				{
					return true;
				}
			}
			return false;
		}

		public void Setup( CardMonteProcessor processor )
		{
			m_processor = processor;
			// The card's starting slot is its anchored position at the moment Setup runs.
			m_cardData = new CardMonteSwapData( m_rectTransform.anchoredPosition );
			m_tapController = new TapController( gameObject );
			m_tapController.AddTapEvent( OnTap );

			SetFlip( m_isTarget );
		}

		public bool IsSwapping()
		{
			return m_isSwapping;
		}

		public bool IsTarget()
		{
			return m_isTarget;
		}

		public CardMonteSwapData GetCurSwap()
		{
			return m_cardData;
		}

		public void Swap( CardMonteSwapData t )
		{
			// Drawing the moving card last keeps it above its siblings while it slides.
			m_rectTransform.SetAsLastSibling();
			m_isSwapping = true;
			m_transitionUtil.SetMove( m_rectTransform, new InterpolationData( new Vec2( t.Pos.x, t.Pos.y ), m_swapTweenData ), () => {
				// The flag clears only when the move tween completes, which is what the processor
				// waits for.
				m_isSwapping = false;
			} );
			// The stored slot changes at once, so GetCurSwap returns the destination even while
			// the card is still moving.
			m_cardData = t;
		}
	}
}
