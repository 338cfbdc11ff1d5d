/*
 * An item view identified by m_id, shown or hidden by activating its object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Norvelix;

public class BlytheSpecialItem : MonoBehaviour {
	public string m_id;

	public void Setup () {

	}

	public void SetShow (bool flag) {
		gameObject.SetActive(flag);
	}
}
