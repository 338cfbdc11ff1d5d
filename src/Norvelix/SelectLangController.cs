/*
 * Builds the language buttons and broadcasts the chosen language. Setup fetches the texture and
 * settings systems, instantiates one button for each entry in the localized language table, then
 * applies the stored language. OnSetLanguage writes the language into the settings, updates every
 * button's glow and notifies each listener.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    public class SelectLangController : MonoBehaviour
    {
        #region Members
        // Prefabs
        public GameObject LanguageButtonPrefab;
        public LayoutGroup LanguageButtonLayout;
        // references
        private TextureManager m_textureManager;
        private BlythePersisters m_persisters;
        // members
        private List<SelectLangButton> m_langButtons = new List<SelectLangButton>();
        private List<ISelectLangListener> m_listeners = new List<ISelectLangListener>();
        #endregion
        // PRIVATE

        private void PopulateLanguageButtons()
        {
            // The key names the sprite and the value is the language id. For example, key "fr"
            // gives sprite "button_fr". A prefab without SelectLangButton is still instantiated
            // but is not tracked.
            foreach (KeyValuePair<string, string> keypair in BlytheConstants.LOCALIZED_LANGUAGES)
            {
                GameObject langBtnObj = GameObject.Instantiate(LanguageButtonPrefab);
                string spriteName = "button_" + keypair.Key;
                langBtnObj.name = spriteName;
                // Passing false keeps the prefab's local layout values instead of preserving its
                // world position.
                langBtnObj.transform.SetParent(LanguageButtonLayout.transform, false);
                SelectLangButton selBtn = langBtnObj.GetComponent<SelectLangButton>();
                if(selBtn)
                {
                    selBtn.SetButtonImage(this, m_textureManager.GetSprite(spriteName), keypair.Value);
                    m_langButtons.Add(selBtn);
                }
            }
        }

        public void Setup(GameEngine gameEngine)
        {
            // get references
            m_textureManager = gameEngine.GetSystem<TextureManager>();
            m_persisters = gameEngine.GetSystem<BlythePersisters>();

            // make lang buttons
            PopulateLanguageButtons();
            // init controller
            OnSetLanguage(m_persisters.GetSettingsData().Lang);
        }

        /// <summary>
        /// Listeners added after Setup miss the initial language broadcast made there, and hear
        /// only later choices.
        /// </summary>
        public void AddListener(ISelectLangListener listener)
        {
            m_listeners.Add(listener);
        }
        #region Callbacks
        public void OnSetLanguage(string langId)
        {
            // Other readers of the settings' Lang, such as dialogs and slide captions, pick up the
            // new language at their next lookup.
            m_persisters.GetSettingsData().Lang = langId;
            // update button states
            for (int i = 0; i < m_langButtons.Count; i++)
            {
                m_langButtons[i].ToggleGlow(langId);
            }

            // broadcast
            for(int i = 0; i < m_listeners.Count; i++)
            {
                m_listeners[i].OnChangeLang(langId);
            }
        }
        #endregion
    }
}
