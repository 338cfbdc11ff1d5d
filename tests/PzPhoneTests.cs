/*
 * Plays the phone dial puzzle: four dials turned by tap or swipe, where the dialed digits must
 * match the number 3 then 1. Dial taps each digit and waits 60 frames, long enough for the dial to
 * turn back before the next one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Norvelix;

public class PzPhoneTests : PzPuzzleTest {
	/// <summary>
	/// Four dials 0-3; the number is 3 then 1.
	/// </summary>
	public PzPhoneTests () {
		PuzzlePhone puzzle = NewPuzzle<PuzzlePhone>();
		puzzle.m_number = new List<int>() { 3, 1 };
		for (int i = 0; i < 4; i++) {
			PhoneDial dial = PzRect(puzzle.gameObject, "Dial" + i, new Vector2(60f * i, 0f), new Vector2(50f, 50f)).AddComponent<PhoneDial>();
			dial.m_index = i;
			// Each dial turns by 30 times its index plus one, so dial 3 turns 120.
			dial.m_rotationAngle = 30f * (i + 1);
		}
		Play();
	}

	private void Dial (params int[] digits) {
		foreach (int digit in digits) {
			EventSystem.Click(PzFind("Dial" + digit));
			EngineHost.Frames(60);
		}
	}

	[Fact]
	public void DialingTheNumberByTapAndSwipeSolvesIt () {
		Dial(3);
		// A downward swipe on dial 1 counts as dialing it, just as a tap would.
		EventSystem.Drag(PzFind("Dial1"), Vector2.zero, new Vector2(0f, -80f));
		EngineHost.Frames(60);

		Assert.True(Solved);
	}

	[Fact]
	public void AWrongEntryStartsTheNumberOver () {
		// The wrong digit 2 clears the entry, so 3 2 1 fails and the number has to be dialed again
		// from the start.
		Dial(3, 2, 1);
		Assert.False(Solved);

		Dial(3, 1);
		Assert.True(Solved);
	}

	[Fact]
	public void ADialWhileTheDialTurnsIsRefused () {
		// Dialing 1 while dial 3 is still turning is refused, so the later valid 1 is what
		// completes 3 then 1.
		EventSystem.Click(PzFind("Dial3"));
		EngineHost.Frames(10);
		Assert.NotEqual(0f, PzFind("Dial3").transform.eulerAngles.z);
		EventSystem.Click(PzFind("Dial1"));
		EngineHost.Frames(60);
		Assert.False(Solved);
		Assert.Equal(0f, PzFind("Dial3").transform.eulerAngles.z, 3);

		Dial(1);
		Assert.True(Solved);
	}
}
