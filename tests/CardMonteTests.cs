using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Norvelix;

public class CardMonteTests : PuzzleHost {
	private CardMonteProcessor m_deck;

	/// <summary>
	/// Three cards, the middle one the target; a tap on the deck shuffles, as the scene wires it.
	/// </summary>
	private void PlayCards (int picks) {
		PuzzleCardMonte puzzle = NewPuzzle<PuzzleCardMonte>();
		CardMonteProcessor deck = Child(puzzle.gameObject, "Deck").AddComponent<CardMonteProcessor>();
		deck.m_maxSequence = picks;
		deck.m_maxSwapPerSeq = 4;
		for (int i = 0; i < 3; i++) {
			GameObject obj = Img(deck.gameObject, "Card" + i, 100f * i);
			CardMonteUnit card = obj.AddComponent<CardMonteUnit>();
			card.m_rectTransform = (RectTransform)obj.transform;
			card.m_images.Add(Img(obj, "Back").GetComponent<Image>());
			card.m_images.Add(Img(obj, "Face").GetComponent<Image>());
			card.m_isTarget = i == 1;
			card.m_swapTweenData = card.m_flipTweenData = new TweenData(0.1f);
			deck.m_cardUnits.Add(card);
		}
		puzzle.m_processors.Add(deck);
		Play();
		m_deck = Live<CardMonteProcessor>();
		new TapController(m_deck.gameObject).AddTapEvent(ev => m_deck.TrySwapCard());
	}

	private CardMonteUnit Card (bool target) {
		return Array.Find(m_entity.GetComponentsInChildren<CardMonteUnit>(true), x => x.IsTarget() == target);
	}

	[Fact]
	public void AShuffleThenAPickOfTheTargetSolvesIt () {
		PlayCards(1);
		Tap(m_deck);
		Assert.False(m_deck.IsPlaying);
		float[] slots = Array.ConvertAll(m_deck.m_cardUnits.ToArray(), x => Pos(x).x);
		Array.Sort(slots);
		Assert.Equal(new float[] { 0f, 100f, 200f }, slots);
		Assert.Contains(m_deck.m_cardUnits, x => Pos(x).x != 100f * m_deck.m_cardUnits.IndexOf(x));
		Tap(Card(true));
		Assert.True(Solved);
	}

	[Fact]
	public void OnlyThePickOfTheTargetAfterAShuffleCounts () {
		PlayCards(1);
		CardMonteUnit target = Card(true);
		Tap(target);
		Assert.False(Solved);
		Tap(m_deck);
		Tap(Card(false));
		Assert.Equal(1f, target.m_images[1].rectTransform.localScale.x);
		Tap(target);
		Assert.False(Solved);
		Tap(m_deck);
		Tap(target);
		Assert.True(Solved);
		Tap(m_deck);
		Assert.False(m_deck.IsPlaying);
	}
}
