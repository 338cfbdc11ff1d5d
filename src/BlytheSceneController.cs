/*
 * Drives a scene as a queue of game steps. InitGameController initialises the IGameStep component
 * on each configured object. InitScene then queues the steps that report content for the current
 * scene, starts the first one, and fills the inventory from the scene data. Steps call SetNextStep
 * to advance. When the queue is empty, SetNextScene moves saved progress to the next scene index,
 * or loads the Ending scene if none exists.
 */
using System.Collections.Generic;
using UnityEngine;
using Norvelix;
using UnityEngine.SceneManagement;


public class BlytheSceneController : MonoBehaviour, IGameController {
	public CSceneController m_sceneController;
	public List<GameObject> m_gameStepObjects = new List<GameObject>();
	private BlythePersisters m_persisters;
	private List<IGameStep> m_gameSteps = new List<IGameStep>();
	private SequenceController<IGameStep> m_stepSequences;
	private InventoryController m_inventoryController;
	private IGameStep m_prevGameStep;
	private AdSystem m_adsManager;
	/// <summary>
	/// Progress is saved before the inventory reset, and the reset saves an empty inventory file.
	/// The scene list is then reloaded for the saved scene index.
	/// </summary>
	public void ToMainMenu () {
		m_persisters.SaveAll();
		m_persisters.ResetInventoryData();
		m_persisters.InitSceneData();
		SceneManager.LoadScene("MainMenu");
	}

	#region IGameController implementations

	public void InitGameController (IGameStarter gameStarter) {
		m_persisters = gameStarter.GetGameEngine().GetSystem<BlythePersisters>();
		m_inventoryController = gameStarter.GetController<InventoryController>();
		m_adsManager = gameStarter.GetGameEngine().GetSystem<AdSystem>();
		for (int i = 0; i < m_gameStepObjects.Count; i++) {
			IGameStep com = m_gameStepObjects[i].GetComponent<IGameStep>();
			if (com != null) {
				com.InitGameStep(gameStarter);
				m_gameSteps.Add(com);
			} else {
				Debug.LogError(m_gameStepObjects[i].name + " is not a IGameStep !");
			}	
		}
		InitScene();
	}

	public void StartGameController () {

	}

	/// <summary>
	/// Builds a new sequence for each scene, taking candidates in m_gameStepObjects order and
	/// keeping those whose HasStep is true.
	/// </summary>
	void InitSceneSteps () {
		List<IGameStep> stepsCanEnqueue = new List<IGameStep>();
		for (int i = 0; i < m_gameSteps.Count; i++) {
			if (m_gameSteps[i].HasStep()) {
				stepsCanEnqueue.Add(m_gameSteps[i]);
			}
		}
		m_stepSequences = new SequenceController<IGameStep>(stepsCanEnqueue);
	}
	private void InitScene () {
		InitSceneSteps();
		SetNextStep();
		// The scene's inventory units are added after the first step has started.
		for (int i = 0; i < m_persisters.CurrentScene.m_inventoryUnits.Count; i++) {
			m_inventoryController.AddInventory(m_persisters.CurrentScene.m_inventoryUnits[i], false);
		}
	}

	#endregion
	public void SetNextScene () {
		m_inventoryController.RemoveAll();
		// Scene indices must run consecutively. For example, with scenes 0, 1 and 2, finishing
		// scene 2 looks for 3, finds none, and loads Ending.
		if (m_persisters.SetCurrentScene(m_persisters.CurrentScene.m_sceneIndex + 1)) {
			m_persisters.GetPlayerData().m_currentScene++;
			m_persisters.GetPlayerData().m_countPlayedScene++;
			// The counter goes 1, 2, 3. At 3 it resets to 0 and an interstitial ad is shown, so
			// one ad plays every third scene change.
			if (m_persisters.GetPlayerData().m_countPlayedScene >= 3) {
				m_persisters.GetPlayerData().m_countPlayedScene = 0;
				m_adsManager.ShowInterstitialAds();
			}
			m_persisters.SaveAll();
			InitScene();
		} else {
			print("scene done");
			SceneManager.LoadScene("Ending");
		}
	}

	/// <summary>
	/// A repeat call from the same caller as the last advance is ignored, so a step can't skip two
	/// steps. Calls during a scene transition are dropped. With no step left the scene is done and
	/// the game moves to the next scene.
	/// </summary>
	public void SetNextStep (IGameStep caller = null) {
		if (m_sceneController.IsTransitioning())
			return;
		if (caller != null && caller == m_prevGameStep)
			return;
		m_inventoryController.ShowInventory(false);
		if (m_stepSequences.Count() == 0) {
			SetNextScene();
			return;
		}
		IGameStep nextStep = m_stepSequences.DequeueSequence();
		nextStep.SetStep();
		m_sceneController.ProcessSceneEvent<SetVisibleData>(new SetVisibleData(nextStep.GetStepId(), true, true));
		// Records the caller, not the step just started. A null caller therefore clears the guard.
		m_prevGameStep = caller;
	}

}
