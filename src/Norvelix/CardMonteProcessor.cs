/*
 * Runs card-monte rounds. TrySwapCard turns every card face down and sets IsPlaying. Update then
 * calls SwapCard each time no card is flipping or moving, until the swap count ends the shuffle
 * and lets the processor accept one pick. A tap on a unit reaches Process, which turns the target
 * cards face up, plays the correct or incorrect sound and counts a correct pick. HasSolved
 * compares that count with m_maxSequence. The IPuzzleChecker given in Setup decides whether a
 * shuffle may start.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
	public class CardMonteProcessor : MonoBehaviour, IPuzzleSolveCondition
	{
		/// <summary>
		/// Starts false, so taps are ignored until the first shuffle has finished; only SwapCard
		/// sets it back to true.
		/// </summary>
		private bool m_isReady;
		public int m_maxSequence;
		public int m_maxSwapPerSeq;
		public List<CardMonteUnit> m_cardUnits = new List<CardMonteUnit>();

		private int m_countSequence;
		private int m_countSwap;
		private SwapController m_swapController = new SwapController();
		private IPuzzleChecker m_puzzleChecker;

		public SfxComponent m_sfxCorrect;
		public SfxComponent m_sfxIncorrect;
		public SfxComponent m_sfxSwap;

		public bool IsPlaying { get; private set; }

		public bool HasSolved()
		{
			// Exact equality: the puzzle reads as solved only while the number of correct picks
			// equals m_maxSequence.
			return m_countSequence == m_maxSequence;
		}

		public void SetSolved()
		{
			for ( int i = 0; i < m_cardUnits.Count; i++ )
			{
				// SetSolved shows the same face-up state as after a pick, but plays no sound.
				m_cardUnits[i].SetFlip( m_cardUnits[i].IsTarget() );
			}
			m_countSequence = m_maxSequence;
		}

		public void Setup( PuzzleEntity puzzleEntity, IPuzzleChecker puzzleChecker )
		{
			IsPlaying = false;
			for ( int i = 0; i < m_cardUnits.Count; i++ )
			{
				m_cardUnits[i].Setup( this );
			}
			m_puzzleChecker = puzzleChecker;
			AudioManager audioManager = puzzleEntity.GetGameStarter().GetGameEngine().GetSystem<AudioManager>();
			if ( null != m_sfxCorrect )
			{
				m_sfxCorrect.Setup( audioManager );
			}
			if ( null != m_sfxIncorrect )
			{
				m_sfxIncorrect.Setup( audioManager );
			}
			if ( null != m_sfxSwap )
			{
				m_sfxSwap.Setup( audioManager );
			}
		}

		public void Process( CardMonteUnit unit )
		{
			// Rejects a tap during a shuffle, and any second tap after one pick has been taken in
			// this shuffle.
			if ( IsPlaying || !m_isReady )
			{
				return;
			}

			m_isReady = false;

			for ( int i = 0; i < m_cardUnits.Count; i++ )
			{
				// Every card is revealed, not only the tapped one, so the player sees where the
				// target went.
				m_cardUnits[i].SetFlip( m_cardUnits[i].IsTarget() );
			}

			if ( unit.IsTarget() )
			{
				if ( null != m_sfxCorrect )
				{
					m_sfxCorrect.Play();
				}
				m_countSequence++;
			} else {
				if ( null != m_sfxIncorrect )
				{
					m_sfxIncorrect.Play();
				}
			}
		}

		void SwapCard()
		{
			// The count rises before the check, so a shuffle makes m_maxSwapPerSeq minus one
			// swaps. With 3, swaps run at counts 1 and 2, and the third call ends the shuffle and
			// resets the count to zero.
			m_countSwap++;
			if ( m_countSwap >= m_maxSwapPerSeq )
			{
				IsPlaying = false;
				m_isReady = true;
				m_countSwap = 0;
				return;
			}

			// Two indices are drawn from 0 up to the card count, and the units at those indices
			// are handed to the swap controller.
			List<int> values = MathExtensions.GetRandomValue( 0, m_cardUnits.Count, 2, true );
			int valueLeft = values[0];
			int valueRight = values[1];
			m_swapController.SetSwap( m_cardUnits[valueLeft], m_cardUnits[valueRight] );
			if ( null != m_sfxSwap )
			{
				m_sfxSwap.Play();
			}
		}

		public void TrySwapCard()
		{
			if ( !m_puzzleChecker.CanPlay() )
			{
				return;
			}

			for ( int i = 0; i < m_cardUnits.Count; i++ ) {
				m_cardUnits[i].SetFlip( false );
			}
			IsPlaying = true;
		}

		bool IsAnyCardSwapping()
		{
			for ( int i = 0; i < m_cardUnits.Count; i++ )
			{
				if (m_cardUnits[i].IsSwapping())
				{
					return true;
				}
			}
			return false;
		}

		bool IsAnyCardFlipping()
		{
			for ( int i = 0; i < m_cardUnits.Count; i++ )
			{
				if ( m_cardUnits[i].IsFlipping() )
				{
					return true;
				}
			}
			return false;
		}

		void Update() {
			// Waiting until no card is flipping or swapping paces the shuffle: one swap per
			// finished animation, and none before the face-down flip from TrySwapCard ends.
			if ( !IsAnyCardFlipping() && IsPlaying && !IsAnyCardSwapping() )
			{
				SwapCard();
			}
		}
	}
}
