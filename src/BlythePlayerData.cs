/*
 * Saved player progress: the current scene index, an intro flag, and the number of scenes played
 * since the last interstitial ad.
 */
using UnityEngine;
using Norvelix;

[System.Serializable]
public class BlythePlayerData {
	public int m_currentScene;
	public bool m_hasPlayedIntro;
	public int m_countPlayedScene;
	public BlythePlayerData () {
		m_currentScene = 0;
		m_hasPlayedIntro = false;
		m_countPlayedScene = 0;
	}
}
