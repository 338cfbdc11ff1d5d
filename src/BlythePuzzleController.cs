/*
 * Runs the puzzle step of a scene. SetStep calls OnDidDisappear first, so puzzles flagged at the
 * end of the previous step are destroyed. It then creates a prefab for each unsolved puzzle in the
 * current scene's data. SwitchPuzzleEntity swaps the shown puzzle by queuing appear and disappear
 * transitions, and Update advances them every frame. CheckAllPuzzleSolved passes a solved puzzle's
 * id to the other puzzles. Once every entry in the scene data is solved, it flags the puzzles for
 * destruction and asks the scene controller for the next step.
 */
using System.Collections.Generic;
using UnityEngine;
using Norvelix;

public class BlythePuzzleController : MonoBehaviour, IGameStep, IViewListener {
	private const string m_appearPuzzleId = "OnAppearPuzzle";
	private const string m_disappearPuzzleId = "OnDisappearPuzzle";
	public GameObject m_puzzleParent;
	private IGameStarter m_gameStarter;
	private BlythePersisters m_persisters;
	/// <summary>
	/// Keyed by each puzzle's m_id. It holds only puzzles that were unsolved when SetStep ran, and
	/// Dictionary.Add throws on a duplicate id.
	/// </summary>
	private Dictionary<string, PuzzleEntity> m_puzzleEntities = new Dictionary<string, PuzzleEntity>();
	private PuzzleEntity m_curShownPuzzleEntity;
	private bool m_canDestroyPuzzles;
	private InventoryController m_inventoryController;
	private ITransitionManager m_transitionManager = new TransitionManagerParallel();
	/// <summary>
	/// Does nothing while transitions run or while the shown puzzle reports busy. An unknown id is
	/// also ignored. A solved puzzle can be reopened only if it is marked always accessible. The
	/// chosen puzzle is moved to the last sibling so it is drawn on top, and the inventory panel is
	/// hidden.
	/// </summary>
	public void SwitchPuzzleEntity (string id) {
		if (m_transitionManager.IsPlaying())
			return;
		if (m_curShownPuzzleEntity != null && m_curShownPuzzleEntity.IsBusy()) {
			print(m_curShownPuzzleEntity.m_puzzleEntityData.m_id + " is busy");
			return;
		}
		PuzzleEntity entity = null;
		if (m_puzzleEntities.TryGetValue(id, out entity)) {
			if (entity.m_puzzleEntityData.m_hasSolved && !entity.m_puzzleEntityData.m_isAlwaysAccessible)
				return;
			m_transitionManager.AddTransition(entity.GetTransitionable(), m_appearPuzzleId);
			if (m_curShownPuzzleEntity != null)
				m_transitionManager.AddTransition(m_curShownPuzzleEntity.GetTransitionable(), m_disappearPuzzleId);

			entity.transform.SetAsLastSibling();
			m_curShownPuzzleEntity = entity;

			m_inventoryController.ShowInventory(false);
		}
	}
	/// <summary>
	/// Solved puzzles get no object at all. The first unsolved entry in the list is shown at once;
	/// the rest are hidden and sent behind it.
	/// </summary>
	private void PopulatePuzzleEntity (PuzzleEntityData data, int index) {
		if (!data.m_hasSolved) {
			GameObject obj = Instantiate(Resources.Load("PuzzlePrefabs/" + data.m_prefabName)) as GameObject;
			obj.transform.SetParent(m_puzzleParent.transform, false);
			obj.name = data.m_prefabName;
			obj.SetActive(false);
			PuzzleEntity com = obj.GetComponent<PuzzleEntity>();
			if (com) {
				com.InitPuzzleEntity(m_gameStarter, data, this);
				m_puzzleEntities.Add(com.GetPuzzleEntityData().m_id, com);
				// Compares the list position with the first unsolved position in the scene data.
				// For example, with solved flags [true, false, false], only the entry at index 1
				// starts active.
				if (index == m_persisters.CurrentScene.m_puzzleEntitiesData.FindIndex(x => !x.m_hasSolved)) {
					obj.SetActive(true);
					m_curShownPuzzleEntity = com;
					m_transitionManager.AddTransition(com.GetTransitionable(), m_appearPuzzleId);
				} else {
					com.transform.SetAsFirstSibling();
				}
			}
		}
	}

	/// <summary>
	/// Decides completion from the current scene's data list, not from the live entities.
	/// </summary>
	public void CheckAllPuzzleSolved (string puzzleId) {
		bool isAllSolved = true;
		List<PuzzleEntityData> datas = m_persisters.CurrentScene.m_puzzleEntitiesData;
		for (int i = 0; i < datas.Count; i++) {
			if (!datas[i].m_hasSolved)
				isAllSolved = false;
		}
		foreach (KeyValuePair<string, PuzzleEntity> pair in m_puzzleEntities) {
			if (pair.Key != puzzleId)
				pair.Value.SetPuzzleEntitySolved(puzzleId);
		}
		if (isAllSolved) {
			m_canDestroyPuzzles = true;
			m_inventoryController.ShowHud(false);
			// Passing this step as the caller lets the scene controller ignore a repeated advance
			// from the same step.
			m_gameStarter.GetController<BlytheSceneController>().SetNextStep(this);

		}
	}

	/// <summary>
	/// An id with no live entity counts as solved. That includes puzzles skipped at load because
	/// they were already solved.
	/// </summary>
	public bool HasPuzzleSolved (string puzzleId) {
		bool isSolved = true;
		PuzzleEntity result = null;
		if (m_puzzleEntities.TryGetValue(puzzleId, out result))
			isSolved = result.GetPuzzleEntityData().m_hasSolved;
		return isSolved;
	}

	/// <summary>
	/// Returns true for an empty puzzle list.
	/// </summary>
	public bool HasAllPuzzleSolved () {
		bool isAllSolved = true;
		List<PuzzleEntityData> datas = m_persisters.CurrentScene.m_puzzleEntitiesData;
		for (int i = 0; i < datas.Count; i++) {
			if (!datas[i].m_hasSolved)
				isAllSolved = false;
		}
		return isAllSolved;
	}
	
	void Update () {
		m_transitionManager.UpdateTransitions();
	}

	private void FlushPuzzleEntities () {
		foreach (KeyValuePair<string, PuzzleEntity> pair in m_puzzleEntities) {
			Destroy(pair.Value.gameObject);
		}
		m_puzzleEntities.Clear();
	}

	#region IGameStep implementations

	public string GetStepId () {
		return "PuzzleScreen";
	}

	public void InitGameStep (IGameStarter gameStarter) {
		m_gameStarter = gameStarter;
		m_persisters = gameStarter.GetGameEngine().GetSystem<BlythePersisters>();
		m_inventoryController = gameStarter.GetController<InventoryController>();
		m_inventoryController.ShowHud(false);

	}

	/// <summary>
	/// Counts entries whether solved or not, so a scene whose puzzles are all solved still queues
	/// this step.
	/// </summary>
	public bool HasStep () {
		return m_persisters.CurrentScene.m_puzzleEntitiesData.Count > 0;
	}

	/// <summary>
	/// Flagged puzzles are flushed before the new scene's puzzles are added to the same dictionary.
	/// </summary>
	public void SetStep () {
		OnDidDisappear();
		List<PuzzleEntityData> datas = m_persisters.CurrentScene.m_puzzleEntitiesData;
		for (int i = 0; i < datas.Count; i++) {
			PopulatePuzzleEntity(datas[i], i);
		}
		
		// Runs only after every puzzle of the scene has been created.
		foreach (KeyValuePair<string, PuzzleEntity> pair in m_puzzleEntities) {
			pair.Value.OnCompleteInitPuzzles();
		}
		m_inventoryController.ShowHud(true);
		m_gameStarter.GetGameEngine().GetSystem<AdSystem>().ReloadInterstitialAds();
	}

	public void OnDidAppear () {
	}

	public void OnWillAppear () {
	}

	public void OnDidDisappear () {
		if (m_canDestroyPuzzles) {
			m_canDestroyPuzzles = false;
			FlushPuzzleEntities();
		}
	}

	public void OnWillDisappear () {
	}
	#endregion

}
