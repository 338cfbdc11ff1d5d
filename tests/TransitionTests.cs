/*
 * Tests transitions. Pieces are built under a root kept inactive, and Transitionable objects hold
 * transition components played by id. A container starts its children's transitions, and queued
 * and parallel managers run several at once. Each transition kind's end state is checked. RunWhile
 * steps frames while something plays, capped at 300, and returns the count; Alpha reads a
 * transitionable's CanvasGroup alpha.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Norvelix;
using Xunit;

public class TransitionTests : EngineTest {
	private GameObject m_root;

	public TransitionTests () {
		m_root = Child(null, "Root");
		// With the root inactive, components added during a test stay dormant until the test
		// activates the root.
		m_root.SetActive(false);
	}

	private Transitionable Fader (string name) {
		GameObject obj = Child(m_root, name);
		obj.SetActive(false);
		return GameScene.AddFades(obj, "OnAppear", "OnDisappear");
	}


	private static int RunWhile (Func<bool> busy) {
		int frames = 0;
		// The 300-frame cap stops a transition that never ends from hanging a test. The returned
		// count bounds the timing checks.
		for (; frames < 300 && busy(); frames++)
			EngineHost.Frame();
		return frames;
	}

	private static float Alpha (ITransitionable transitionable) {
		return ((Component)transitionable).GetComponent<CanvasGroup>().alpha;
	}

	/// <summary>
	/// A cross fade over two images: the first showing the first sprite, the second hidden.
	/// </summary>
	private TransitionCrossFade CrossFade (params Sprite[] sprites) {
		Image first = Child(m_root, "First").AddComponent<Image>(), second = Child(m_root, "Second").AddComponent<Image>();
		first.sprite = sprites[0];
		// The second image starts transparent, so only the first sprite is visible.
		second.color = new Color(1f, 1f, 1f, 0f);
		TransitionCrossFade cross = first.gameObject.AddComponent<TransitionCrossFade>();
		cross.m_transitionId = "Cross";
		cross.m_images = new List<Image>() { first, second };
		cross.m_sprites = new List<Sprite>(sprites);
		cross.m_fadeIn = new FadeData(1f, new TweenData(0.2f));
		cross.m_fadeOut = new FadeData(0f, new TweenData(0.2f));
		return cross;
	}

	[Fact]
	public void ContainerShowsAndFadesInItsHiddenTransitionables () {
		Transitionable a = Fader("A"), b = Fader("B");
		TransitionableContainer container = Child(m_root, "Container").AddComponent<TransitionableContainer>();
		container.m_transitionableObjects.Add(a.gameObject);
		container.m_transitionableObjects.Add(b.gameObject);
		m_root.SetActive(true);

		container.SetPlay("OnAppear");
		// Playing through the container activates its inactive children before fading them in.
		Assert.True(a.gameObject.activeSelf && b.gameObject.activeSelf);
		Assert.True(container.IsPlaying("OnAppear"));
		Assert.False(container.IsPlaying("NoSuchTransition"));
		RunWhile(container.IsPlayingAny);
		Assert.Equal(1f, Alpha(a));
		Assert.Equal(1f, Alpha(b));

		container.SetPlay("NoSuchTransition");
		Assert.False(container.IsPlayingAny());
		b.SetPlay("OnDisappear");
		// A child playing on its own still makes the container report playing, so the container
		// reflects its children's state.
		Assert.True(container.IsPlayingAny());
		Assert.False(a.IsPlayingAny());
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void QueuePlaysOneAfterAnotherParallelTogether (bool queued) {
		Transitionable a = Fader("A"), b = Fader("B");
		m_root.SetActive(true);
		ITransitionManager manager = queued ? new TransitionManagerQueue() : (ITransitionManager)new TransitionManagerParallel();
		manager.AddTransition(a, "OnAppear");
		manager.AddTransition(b, "OnAppear");

		// Transitions start from UpdateTransitions. A queued manager starts only the first, while
		// a parallel one starts both.
		manager.UpdateTransitions();
		EngineHost.Frame();
		Assert.True(a.IsPlaying("OnAppear"));
		Assert.Equal(!queued, b.IsPlaying("OnAppear"));
		// Both transitions stay counted while the first plays, and they leave the count only once
		// finished.
		Assert.Equal(2, manager.CountTransition());

		int frames = RunWhile(() => { manager.UpdateTransitions(); return manager.IsPlaying(); });
		Assert.Equal(0, manager.CountTransition());
		Assert.Equal(1f, Alpha(a));
		Assert.Equal(1f, Alpha(b));
		// Queued transitions run one after another, so they take roughly twice the frames of
		// parallel ones.
		Assert.InRange(frames, queued ? 24 : 10, queued ? 40 : 20);
	}

	[Fact]
	public void EachTransitionShowsItsEffect () {
		Sprite key = Resources.Load<Sprite>("sprites/item_key"), letter = Resources.Load<Sprite>("sprites/item_letter");
		Sprite ring = Resources.Load<Sprite>("sprites/item_ring");
		GameObject host = Child(m_root, "Host");
		host.SetActive(false);
		Transitionable transitionable = host.AddComponent<Transitionable>();
		List<Component> transitions = transitionable.m_transitionObjects;

		Image image = Child(m_root, "Image").AddComponent<Image>();
		TransitionImage tImage = image.gameObject.AddComponent<TransitionImage>();
		tImage.m_image = image;
		TransitionData data = new TransitionData();
		data.m_transitionId = "Image";
		data.m_hasFade = true;
		data.m_fade = new FadeData(0f, new TweenData(0.2f));
		data.m_hasMovement = true;
		// The image fades to alpha 0, moves to (50, 20) and scales to 2 at the same time.
		data.m_movement = new InterpolationData(new Vec2(50f, 20f), new TweenData(0.2f));
		data.m_hasScale = true;
		data.m_scale = new ScaleData(new Vec2(2f, 2f), new TweenData(0.2f));
		tImage.m_transitionData = data;
		transitions.Add(tImage);

		GameObject group = Child(m_root, "Group");
		transitions.Add(GameScene.Fade(group, "Group", 1f));

		TransitionCrossFade cross = CrossFade(key, ring);
		Image first = cross.m_images[0], second = cross.m_images[1];
		transitions.Add(cross);

		GameObject inner = Child(m_root, "Inner");
		TransitionCustom custom = Child(m_root, "Custom").AddComponent<TransitionCustom>();
		custom.m_transitionId = "Custom";
		custom.m_transitionObjects.Add(GameScene.Fade(inner, "InnerFade", 0f));
		transitions.Add(custom);

		Image clipImage = Child(m_root, "Clip").AddComponent<Image>();
		TransitionMovieclip clip = clipImage.gameObject.AddComponent<TransitionMovieclip>();
		clip.m_transitionId = "Clip";
		clip.m_image = clipImage;
		foreach (Sprite sprite in new[] { key, letter, ring })
			clip.m_clips.Add(new MovieclipData() { m_sprite = sprite, m_duration = 0.1f });
		transitions.Add(clip);

		TransitionShake shake = Child(m_root, "Shake").AddComponent<TransitionShake>();
		shake.m_transitionId = "Shake";
		shake.m_rectTransform = (RectTransform)shake.transform;
		// A shake of 20 degrees with 6 as its second setting over 0.3 s. The rotation ends back at
		// 0, as checked below.
		shake.m_shake = new ShakeRotationData(20f, 6, new TweenData(0.3f));
		transitions.Add(shake);

		TransitionTransform turn = Child(m_root, "Turn").AddComponent<TransitionTransform>();
		turn.m_transitionId = "Turn";
		turn.m_rectTransform = (RectTransform)turn.transform;
		TransitionTransformData turnData = new TransitionTransformData();
		turnData.m_hasRotation = true;
		turnData.m_rotation = new RotationData(90f, new TweenData(0.2f));
		turnData.m_hasScale = true;
		turnData.m_scale = new ScaleData(new Vec2(0.5f, 0.5f), new TweenData(0.2f));
		turn.m_transformData.Add(turnData);
		transitions.Add(turn);

		Animator animator = Child(m_root, "Anim").AddComponent<Animator>();
		animator.stateLength = 0.25f;
		TransitionAnimator anim = animator.gameObject.AddComponent<TransitionAnimator>();
		anim.m_transitionId = "Anim";
		anim.m_animator = animator;
		transitions.Add(anim);
		m_root.SetActive(true);

		string[] ids = { "Image", "Group", "Cross", "Custom", "Clip", "Shake", "Turn", "Anim" };
		// One Transitionable plays every id at once, and playing activates its inactive host.
		foreach (string id in ids)
			transitionable.SetPlay(id);
		Assert.True(host.activeSelf);
		foreach (string id in ids)
			Assert.True(transitionable.IsPlaying(id), id);
		Assert.Equal(key, clipImage.sprite);
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Anim"));
		EngineHost.Frames(8);
		Assert.Equal(letter, clipImage.sprite);
		Assert.NotEqual(0f, shake.transform.eulerAngles.z);
		// Eight frames in, the inner fade toward 0 is midway, and the Custom transition reports
		// playing while it runs.
		Assert.InRange(inner.GetComponent<CanvasGroup>().alpha, 0.01f, 0.99f);
		Assert.True(transitionable.IsPlaying("Custom"));
		RunWhile(transitionable.IsPlayingAny);

		Assert.False(transitionable.IsPlayingAny());
		Assert.Equal(0f, image.color.a);
		Assert.Equal(new Vector2(50f, 20f), image.rectTransform.anchoredPosition);
		Assert.Equal(2f, image.transform.localScale.x);
		Assert.Equal(1f, group.GetComponent<CanvasGroup>().alpha);
		Assert.True(group.GetComponent<CanvasGroup>().interactable);
		// The cross fade leaves the second image showing ring and the first transparent, with
		// sprites unchanged.
		Assert.Equal(new[] { key, ring }, new[] { first.sprite, second.sprite });
		Assert.Equal(new[] { 0f, 1f }, new[] { first.color.a, second.color.a });
		Assert.Equal(0f, inner.GetComponent<CanvasGroup>().alpha);
		Assert.Equal(ring, clipImage.sprite);
		Assert.Equal(0f, shake.transform.eulerAngles.z % 360f, 0.01f);
		Assert.Equal(90f, turn.transform.eulerAngles.z, 0.01f);
		Assert.Equal(0.5f, turn.transform.localScale.y);

		// Playing Cross again fades back to the first image. Clip replays its frames and ends on
		// ring again.
		transitionable.SetPlay("Cross");
		transitionable.SetPlay("Clip");
		RunWhile(transitionable.IsPlayingAny);
		Assert.Equal(new[] { key, ring }, new[] { first.sprite, second.sprite });
		Assert.Equal(new[] { 1f, 0f }, new[] { first.color.a, second.color.a });
		Assert.Equal(ring, clipImage.sprite);
	}

	[Fact]
	public void CrossFadeShowsEachSpriteInTurn () {
		Sprite[] sprites = { Resources.Load<Sprite>("sprites/item_key"), Resources.Load<Sprite>("sprites/item_letter"), Resources.Load<Sprite>("sprites/item_ring") };
		TransitionCrossFade cross = CrossFade(sprites);
		Image first = cross.m_images[0], second = cross.m_images[1];
		m_root.SetActive(true);
		// Each Play moves to the next sprite and wraps from the last to the first. The visible
		// image is whichever has alpha above 0.
		foreach (int shown in new[] { 1, 2, 0, 1 }) {
			cross.Play();
			RunWhile(cross.IsPlaying);
			Assert.Equal(sprites[shown], first.color.a > 0f ? first.sprite : second.sprite);
		}
	}

	[Fact]
	public void MovesByStartWhereThePreviousStepEnded () {
		Image image = Child(m_root, "Image").AddComponent<Image>();
		image.rectTransform.anchoredPosition = new Vector2(-20f, 10f);
		// A By tween moves relative to where the last step ended: (-20, 10) + (50, 0) + (0, 40) =
		// (30, 50).
		TweenData by = new TweenData(TweenType.By, Ease.Unset, 0.1f, 0f, new LoopData(0));
		new TransitionUtil().SetMove(image.rectTransform, new InterpolationData(new List<Vec2> { new Vec2(50f, 0f), new Vec2(0f, 40f) }, new List<TweenData> { by, by }));
		EngineHost.Frames(30);
		Assert.Equal(new Vector2(30f, 50f), image.rectTransform.anchoredPosition);
	}

	[Fact]
	public void FadeDataOfOnlyAnAlphaFadesToIt () {
		GameObject half = Child(m_root, "Half");
		half.AddComponent<CanvasGroup>();
		TransitionCanvasGroup fade = GameScene.Fade(half, "Half", 1f);
		// Fade data with only an alpha still fades to that alpha, reaching 0.5 within two frames.
		fade.m_fadeData = new FadeData(0.5f);
		m_root.SetActive(true);
		fade.Play();
		EngineHost.Frames(2);
		Assert.Equal(0.5f, fade.m_canvasGroup.alpha);
	}
}
