/*
 * One scene's definition, parsed from JSON in Resources and found by m_sceneIndex. Its puzzle and
 * inventory lists drive the scene's steps.
 */
using System.Collections.Generic;
using UnityEngine;
using Norvelix;

[System.Serializable]
public class BlytheSceneData {
	public string m_sceneId;
	public int m_sceneIndex;
	public List<DialogSequenceData> m_dialogues;
	public string m_letterId;
	public string m_solutionId;
	[HideInInspector]
	public List<PuzzleEntityData> m_puzzleEntitiesData;
	public List<InventoryUnitData> m_inventoryUnits;
}
