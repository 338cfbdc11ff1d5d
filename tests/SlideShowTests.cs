/*
 * Tests SlideShowManager playing faded slides and SlideShowText fading in each slide's captions.
 * The test class registers itself as a listener and logs every slide start and the end. Build
 * assembles a hidden root holding the slides, two caption Texts and the caption lists. It then
 * activates the root and sets things up in order: persisters, localized captions, listeners and
 * finally the show.
 */
using System.Collections.Generic;
using Norvelix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SlideShowTests : EngineTest, ISlideShowListener {
	SlideShowManager m_show;
	SlideShowText m_captions;
	List<string> m_heard = new List<string>();

	void ISlideShowListener.OnNextSlideShow (int slide) {
		m_heard.Add("slide" + slide);
	}

	void ISlideShowListener.OnDoneSlideShow () {
		m_heard.Add("done");
	}

	void Build (int slides, params string[][] captions) {
		GameObject root = Child(null, "SlideShow");
		// The root stays inactive while components are added, so Unity runs their Awake and
		// OnEnable only after the fields are filled and the root is activated.
		root.SetActive(false);
		m_show = root.AddComponent<SlideShowManager>();
		for (int i = 0; i < slides; i++) {
			GameObject slide = Child(root, "Slide" + i);
			TransitionCanvasGroup fade = GameScene.Fade(slide, "OnSlide", 1f, 1f);
			// Slides start transparent, so the check on slide 1's alpha shows it has not faded in
			// yet.
			fade.m_canvasGroup.alpha = 0f;
			slide.AddComponent<Transitionable>().m_transitionObjects.Add(fade);
			m_show.m_slideObjects.Add(slide);
		}
		m_captions = root.AddComponent<SlideShowText>();
		// The two caption Texts hold the first and second caption of whichever slide is showing.
		for (int i = 0; i < 2; i++)
			m_captions.m_texts.Add(Child(root, "Caption" + i).AddComponent<Text>());
		foreach (string[] ids in captions) {
			List<TxtPerSlide> list = new List<TxtPerSlide>();
			foreach (string id in ids)
				list.Add(new TxtPerSlide { m_txtId = id, m_delay = 0.1f, m_duration = 0.2f });
			m_captions.m_textsPerSlides.Add(new TxtPerSlides { m_txtIds = list });
		}
		BlythePersisters persisters = root.AddComponent<BlythePersisters>();
		root.SetActive(true);
		persisters.InitSystem(null);
		m_captions.Setup(new LocalizationManager(BlytheConstants.LOCALIZED_LANGUAGES, "localization", BlytheConstants.LOCALIZED_TEXT_NAME), persisters);
		m_show.AddSlideShowListener(m_captions);
		m_show.AddSlideShowListener(this);
		m_show.Setup(null);
	}

	string Caption (int i) {
		Text text = m_captions.m_texts[i];
		// A caption counts as shown only at full alpha, so null covers both hidden and still
		// fading.
		return text.color.a == 1f ? text.text : null;
	}

	[Fact]
	public void SlidesPlayInOrderAndTheEndIsReported () {
		Build(3, new[] { "dlg_attic_1" });
		EngineHost.Frames(50);
		Assert.Equal(new[] { "slide0" }, m_heard);
		Assert.Equal(0f, m_show.m_slideObjects[1].GetComponent<CanvasGroup>().alpha);
		EngineHost.Frames(200);
		Assert.Equal(new[] { "slide0", "slide1", "slide2", "done" }, m_heard);
		Assert.False(m_show.m_slideObjects[0].activeSelf);
		Assert.False(m_show.m_slideObjects[1].activeSelf);
		Assert.Equal(1f, m_show.m_slideObjects[2].GetComponent<CanvasGroup>().alpha);
		Assert.Null(Caption(0));
		// A further 100 frames add no entry, so the end is reported once and nothing restarts.
		EngineHost.Frames(100);
		Assert.Equal(4, m_heard.Count);
	}

	[Fact]
	public void EachSlideFadesInItsOwnTranslatedCaptions () {
		// The untranslated "no_such_text" leaves caption 0 hidden on slide 1. Slide 2 has no
		// caption list, so caption 1 keeps showing after it starts.
		Build(3, new[] { "dlg_attic_1" }, new[] { "no_such_text", "dlg_attic_2" });
		EngineHost.Frames(30);
		Assert.Equal("Grandpa, what is up here?", Caption(0));
		Assert.Null(Caption(1));
		EngineHost.Frames(60);
		Assert.Null(Caption(0));
		Assert.Equal("Old lamps, and older secrets.", Caption(1));
		EngineHost.Frames(60);
		Assert.Equal(new[] { "slide0", "slide1", "slide2" }, m_heard);
		Assert.Equal("Old lamps, and older secrets.", Caption(1));
	}

	[Fact]
	public void ACaptionStillWaitingToFadeInIsDroppedWithItsSlide () {
		Build(3, new[] { "dlg_attic_1" }, new[] { "dlg_attic_1", "dlg_attic_2" }, new[] { "dlg_attic_1" });
		// A 3 s delay is longer than slide 1 lasts, so its second caption never becomes visible.
		m_captions.m_textsPerSlides[1].m_txtIds[1] = new TxtPerSlide { m_txtId = "dlg_attic_2", m_delay = 3f, m_duration = 0.2f };
		EngineHost.Frames(400);
		Assert.Equal(new[] { "slide0", "slide1", "slide2", "done" }, m_heard);
		Assert.Null(Caption(1));
	}
}
