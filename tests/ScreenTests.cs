/*
 * Checks the scene controller that opens and closes screens when opener buttons are tapped. The
 * constructor makes an inactive root holding the controller. Screen and Button add screens and
 * openers to its lists before the root is activated, and each screen logs its view callbacks
 * through ViewLog. A screen answers to the opener ids open_ and close_ followed by its own id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Norvelix;
using Xunit;

public class ScreenTests : EngineTest {
	/// <summary>
	/// Records each view callback in order, so tests can compare the full appear and disappear
	/// sequence.
	/// </summary>
	public class ViewLog : MonoBehaviour, IViewListener {
		public List<string> m_log = new List<string>();
		public void OnWillAppear () { m_log.Add("WillAppear"); }
		public void OnDidAppear () { m_log.Add("DidAppear"); }
		public void OnWillDisappear () { m_log.Add("WillDisappear"); }
		public void OnDidDisappear () { m_log.Add("DidDisappear"); }
	}

	/// <summary>
	/// An opener condition whose flag decides whether a tap on its button is allowed.
	/// </summary>
	public class Gate : MonoBehaviour, IButtonOpenerCondition {
		public bool m_open = true;
		public bool CanTap () { return m_open; }
	}

	private GameObject m_root;
	private CSceneController m_scene;

	public ScreenTests () {
		m_root = Child(null, "Scene");
		m_root.SetActive(false);
		m_scene = Child(m_root, "Flow").AddComponent<CSceneController>();
	}

	private CScreen Screen (string id, bool oneAtATime) {
		// The bool marks the screen as one at a time: opening one such screen closes another that
		// is shown.
		CScreen screen = GameScene.Screen(m_root, id, oneAtATime, out _);
		GameObject obj = screen.gameObject;
		screen.m_buttonOpenerIds.Add("open_" + id);
		screen.m_buttonOpenerIds.Add("close_" + id);
		obj.AddComponent<ViewLog>();
		screen.m_screenListenerObjects.Add(obj);
		m_scene.m_screens.Add(screen);
		return screen;
	}


	private GameObject Button (string id, bool show) {
		GameObject obj = Child(m_root, id);
		CButtonScreenOpener opener = obj.AddComponent<CButtonScreenOpener>();
		// With show true the button opens the screen that lists this id; with false it closes it.
		opener.m_buttonData = new ButtonOpenerData(id, show);
		m_scene.m_buttons.Add(opener);
		return obj;
	}

	private static void Tap (GameObject button) {
		// The click must land, and 30 frames follow so the screen transition can finish.
		Assert.True(EventSystem.Click(button));
		EngineHost.Frames(30);
	}

	private static List<string> Log (CScreen screen) {
		return screen.GetComponent<ViewLog>().m_log;
	}

	[Fact]
	public void TapsOpenScreensAndOneAtATimeScreensCloseEachOther () {
		CScreen a = Screen("A", true), b = Screen("B", true);
		GameObject openA = Button("open_A", true), openB = Button("open_B", true);
		m_root.SetActive(true);

		Tap(openA);
		Assert.True(a.gameObject.activeSelf);
		Assert.Equal(1f, a.GetComponentInChildren<CanvasGroup>().alpha);
		Assert.Equal(new[] { "WillAppear", "DidAppear" }, Log(a));

		Tap(openB);
		Assert.False(a.gameObject.activeSelf);
		Assert.True(b.gameObject.activeSelf);
		Assert.Equal(new[] { "WillAppear", "DidAppear", "WillDisappear", "DidDisappear" }, Log(a));
		Assert.Equal(new[] { "WillAppear", "DidAppear" }, Log(b));
	}

	[Fact]
	public void TapsDuringATransitionOrVetoedAreDropped () {
		CScreen a = Screen("A", true), b = Screen("B", true);
		GameObject openA = Button("open_A", true), openB = Button("open_B", true);
		Gate gate = openB.AddComponent<Gate>();
		m_root.SetActive(true);

		// OpenB is tapped without waiting, so A's transition is still running and the tap is
		// dropped. A closed gate then drops it too, and only an open gate, after the transition,
		// opens B.
		EventSystem.Click(openA);
		EngineHost.Frame();
		Assert.True(m_scene.IsTransitioning());
		Tap(openB);
		Assert.False(b.gameObject.activeSelf);

		gate.m_open = false;
		Tap(openB);
		Assert.False(b.gameObject.activeSelf);
		Assert.True(a.gameObject.activeSelf);

		gate.m_open = true;
		Tap(openB);
		Assert.True(b.gameObject.activeSelf);
	}

	[Fact]
	public void OtherScreensStayUntilClosedAndShownOnesIgnoreOpen () {
		CScreen a = Screen("A", true), b = Screen("B", true), free = Screen("Free", false);
		GameObject openA = Button("open_A", true), openB = Button("open_B", true);
		GameObject openFree = Button("open_Free", true), closeFree = Button("close_Free", false);
		m_root.SetActive(true);

		Tap(openA);
		// A screen that is not one at a time stays open when B replaces A. A second open on it
		// adds no callbacks, and only its close button shuts it, leaving B shown.
		Tap(openFree);
		Assert.True(a.gameObject.activeSelf);
		Tap(openB);
		Assert.False(a.gameObject.activeSelf);
		Assert.True(free.gameObject.activeSelf);

		Tap(openFree);
		Assert.Equal(new[] { "WillAppear", "DidAppear" }, Log(free));
		Tap(closeFree);
		Assert.False(free.gameObject.activeSelf);
		Assert.True(b.gameObject.activeSelf);
		Assert.Equal(new[] { "WillAppear", "DidAppear", "WillDisappear", "DidDisappear" }, Log(free));
	}
}
