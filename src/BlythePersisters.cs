/*
 * Loads, creates and saves the player's persistent data, and reads the scene definitions.
 * InitSystem loads five data objects, each from its own file under the persistent data path,
 * through the serializer. When a load returns null it creates a default object and saves it. Scene
 * data is read last because it picks the current scene from the player data's m_currentScene, so
 * player data must already be loaded. Other systems get the shared objects through the getters,
 * change them in place, and call a save method to write them back.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Norvelix;

public class BlythePersisters : MonoBehaviour, ISystem {
	public static readonly string m_playerDataName = "playerdata";
	public static readonly string m_inventoryName = "inventories";
	public static readonly string m_diarybookName = "diarybook";
	public static readonly string m_settingsName = "settingsdata";
	public static readonly string m_iapName = "iapdata";
	private BlythePlayerData m_playerData;
	private InventoryData m_inventoryData;
	private DiaryData m_diaryData;
	private SettingsData m_settingsData;
	private IapData m_iapData;
	/// <summary>
	/// Filled only from the Resources scene files. InitSceneData clears and rebuilds it, and no
	/// method here writes it to disk.
	/// </summary>
	private List<BlytheSceneData> m_sceneDatas = new List<BlytheSceneData>();
	private IDataSerializer m_dataSerializer = new JsonDataSerializer();
	/// <summary>
	/// InitSceneData sets this to null first, so it stays null when no loaded scene has the
	/// player's saved index.
	/// </summary>
	public BlytheSceneData CurrentScene { get; set; }
	public void OnChangeScene (int index) {

	}

	public void InitSystem (GameEngine gameEngine) {
		InitPlayerData(GetPlayerDataPath());
		InitSettingsData(GetSettingsDataPath());
		InitInventoryData(GetInventoryDataPath());
		InitDiaryBookData(GetDiarybookDataPath());
		InitIapData(GetIapDataPath());
		InitSceneData();
	}
	public void StartSystem () {
	}

	/// <summary>
	/// Covers the five persisted objects only. Scene definitions and CurrentScene are not written.
	/// </summary>
	public void SaveAll () {
		m_dataSerializer.Save<DiaryData>(m_diaryData, GetDiarybookDataPath());
		m_dataSerializer.Save<BlythePlayerData>(m_playerData, GetPlayerDataPath());
		m_dataSerializer.Save<InventoryData>(m_inventoryData, GetInventoryDataPath());
		m_dataSerializer.Save<SettingsData>(m_settingsData, GetSettingsDataPath());
		m_dataSerializer.Save<IapData>(m_iapData, GetIapDataPath());
	}
	public void ResetInventoryData () {
		m_inventoryData = new InventoryData();
		m_dataSerializer.Save<InventoryData>(m_inventoryData, GetInventoryDataPath());
	}
	/// <summary>
	/// Settings and IAP data are kept. After the three resets, InitSceneData selects the scene that
	/// matches the new player data's index of 0.
	/// </summary>
	public void ResetGameData () {
		m_diaryData = new DiaryData();
		m_dataSerializer.Save<DiaryData>(m_diaryData, GetDiarybookDataPath());
		m_playerData = new BlythePlayerData();
		m_dataSerializer.Save<BlythePlayerData>(m_playerData, GetPlayerDataPath());
		m_inventoryData = new InventoryData();
		m_dataSerializer.Save<InventoryData>(m_inventoryData, GetInventoryDataPath());

		InitSceneData();
	}

	/// <summary>
	/// Each Init method follows the same pattern. A null load result is replaced by a default
	/// object that is saved at once, so a file exists at that path afterwards.
	/// </summary>
	private void InitIapData (string path) {
		m_iapData = m_dataSerializer.Load<IapData>(path);
		if (m_iapData == null) {
			Debug.Log("m_iapdata doesnt exist, create new");
			m_iapData = new IapData();
			m_dataSerializer.Save<IapData>(m_iapData, path);
		}
	}
	private void InitDiaryBookData (string path) {
		m_diaryData = m_dataSerializer.Load<DiaryData>(path);
		if (m_diaryData == null) {
			Debug.Log("m_diarybookData doesnt exist, create new");
			m_diaryData = new DiaryData();
			m_dataSerializer.Save<DiaryData>(m_diaryData, path);
		}
	}
	private void InitPlayerData (string path) {
		m_playerData = m_dataSerializer.Load<BlythePlayerData>(path);
		if (m_playerData == null) {
			Debug.Log("player data doesnt exist, create new");
			m_playerData = new BlythePlayerData();
			m_dataSerializer.Save<BlythePlayerData>(m_playerData, path);
		}
	}
	private void InitSettingsData (string path) {
		m_settingsData = m_dataSerializer.Load<SettingsData>(path);
		if (m_settingsData == null) {
			Debug.Log("settings data doesnt exist, create new");
			m_settingsData = new SettingsData();
			m_dataSerializer.Save<SettingsData>(m_settingsData, path);
		}
	}
	private void InitInventoryData (string path) {
		m_inventoryData = m_dataSerializer.Load<InventoryData>(path);
		if (m_inventoryData == null) {
			Debug.Log("inventory data doesnt exist, create new");
			m_inventoryData = new InventoryData();
			m_dataSerializer.Save<InventoryData>(m_inventoryData, path);
		}
	}

	/// <summary>
	/// Parses every TextAsset under Resources/saveddata/scenedata with JsonUtility. The list order
	/// comes from Resources.LoadAll and doesn't matter, because scenes are looked up by
	/// m_sceneIndex.
	/// </summary>
	public void InitSceneData () {
		CurrentScene = null;

		m_sceneDatas.Clear();

		string folder = BlytheConstants.SAVED_DATA_FOLDER + "/scenedata";
		TextAsset[] jsonFiles = Resources.LoadAll<TextAsset>(folder);

		for (int i = 0; i < jsonFiles.Length; i++) {
			BlytheSceneData data = JsonUtility.FromJson<BlytheSceneData>(jsonFiles[i].text);
			m_sceneDatas.Add(data);
		}

		SetCurrentScene(m_playerData.m_currentScene);
	}
	/// <summary>
	/// Takes the first scene whose m_sceneIndex equals index. On no match, CurrentScene keeps its
	/// previous value and false is returned. For example, with scenes indexed 0 to 4,
	/// SetCurrentScene(5) returns false, and the scene controller treats that as the end of the
	/// game.
	/// </summary>
	public bool SetCurrentScene (int index) {
		BlytheSceneData result = m_sceneDatas.Find(x => x.m_sceneIndex == index);
		if (result != null) {
			CurrentScene = result;
			return true;
		} else {
			return false;
		}
	}

	public InventoryData GetInventoryData () {
		return m_inventoryData;
	}

	public DiaryData GetDiaryData () {
		return m_diaryData;
	}

	public SettingsData GetSettingsData () {
		return m_settingsData;
	}

	public void SaveInventoryData () {
		m_dataSerializer.Save<InventoryData>(m_inventoryData, GetInventoryDataPath());
	}

	/// <summary>
	/// For example, "scene1" gives persistentDataPath/scene1_editable.txt.
	/// </summary>
	public string GetEditableSceneDataPath (string curScene) {
		return Path.Combine(Application.persistentDataPath, curScene + BlytheConstants.EDITABLE_SAVED_DATA_SUFFIX + BlytheConstants.SAVED_FILE_FORMAT);
	}

	/// <summary>
	/// Builds a path inside the project's Resources folder, not the persistent data path. For
	/// example, "scene1" gives dataPath/Resources/saveddata/scene1.txt.
	/// </summary>
	public string GetFixedSceneDataPath (string curScene) {
		return Path.Combine(Application.dataPath + "/Resources/" + BlytheConstants.SAVED_DATA_FOLDER + "/", curScene + BlytheConstants.SAVED_FILE_FORMAT);
	}

	public BlythePlayerData GetPlayerData () {
		return m_playerData;
	}

	public IapData GetIapData () {
		return m_iapData;
	}

	public void SaveIapData () {
		m_dataSerializer.Save<IapData>(m_iapData, GetIapDataPath());
	}

	/// <summary>
	/// Each data file is its name plus ".txt" under the persistent data path, for example
	/// playerdata.txt.
	/// </summary>
	public string GetPlayerDataPath () {
		return Path.Combine(Application.persistentDataPath, m_playerDataName + BlytheConstants.SAVED_FILE_FORMAT);
	}
	public string GetInventoryDataPath () {
		return Path.Combine(Application.persistentDataPath, m_inventoryName + BlytheConstants.SAVED_FILE_FORMAT);
	}
	public string GetDiarybookDataPath () {
		return Path.Combine(Application.persistentDataPath, m_diarybookName + BlytheConstants.SAVED_FILE_FORMAT);
	}
	public string GetSettingsDataPath () {
		return Path.Combine(Application.persistentDataPath, m_settingsName + BlytheConstants.SAVED_FILE_FORMAT);
	}
	public string GetIapDataPath () {
		return Path.Combine(Application.persistentDataPath, m_iapName + BlytheConstants.SAVED_FILE_FORMAT);
	}
}
