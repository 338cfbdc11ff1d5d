/*
 * Shows the prompt to unlock the full game. InitSystem fetches the localization and persister
 * systems and the ITransitionable on the window object. Show fills the title and description in
 * the saved language and takes the price from BlytheSettings. It then shows or hides this object
 * and plays OnShow when showing. UnlockAll passes the product id to the store manager.
 */
using UnityEngine;
using UnityEngine.UI;
using Norvelix;

public class BlythePurchaseWindow : MonoBehaviour, ISystem {
	public GameObject m_windowObject;
	private GameEngine m_gameEngine;
	private ITransitionable m_transitionable;
	private LocalizationManager m_locManager;
	private BlythePersisters m_persisters;
	public Text m_titleText;
	public Text m_descText;
	public Text m_priceText;

	public void InitSystem (GameEngine gameEngine) {
		m_gameEngine = gameEngine;
		m_locManager = m_gameEngine.GetSystem<LocalizationManager>();
		m_persisters = m_gameEngine.GetSystem<BlythePersisters>();
		m_transitionable = m_windowObject.GetComponent<ITransitionable>();
	}
	public void StartSystem () {

	}
	public void OnChangeScene (int index) {

	}

	public void UnlockAll () {
		m_gameEngine.GetSystem<BlytheStoreManager>().PurchaseProduct(BlytheSettings.Instance.IAP_UNLOCK_ALL);
	}
	
	public void Show (bool flag) {
		// Any call made while a transition is playing is ignored, hide requests included.
		if (m_transitionable.IsPlayingAny())
			return;
		string lang = m_persisters.GetSettingsData().Lang;
		m_titleText.text = m_locManager.GetLocalizedText(lang, "iap_full_game_title");
		m_descText.text = m_locManager.GetLocalizedText(lang, "iap_full_game_desc");
		m_priceText.text = BlytheSettings.Instance.IAP_UNLOCK_PRICE;

		gameObject.SetActive(flag);
		if (flag) {
			m_transitionable.SetPlay("OnShow");
		}
	}

}
