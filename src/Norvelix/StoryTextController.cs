/*
 * Shows short localized messages in a StoryTextView in response to inventory events.
 * InitGameController registers this object as an inventory listener, caches the localization
 * manager and persisted settings from the game engine, and hides the view; the handlers depend on
 * that setup. Each message is looked up in the language stored in the settings data at the moment
 * of the event, so a language change applies from the next message on.
 */
using Norvelix.ColorExtensions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    public class StoryTextController : MonoBehaviour, IGameController, IInventoryListener
    {
        public StoryTextView m_storyTextView;
        public string[] m_incorrectNotifIds;
        private LocalizationManager m_localizationManager;
        private BlythePersisters m_persisters;

        /// <summary>
        /// Picks one of m_incorrectNotifIds uniformly; Next excludes its upper bound, so every
        /// index from 0 to Length-1 can come up. The array needs at least one id, since with none
        /// the lookup at index 0 throws.
        /// </summary>
        private void ShowRandomIncorrectInventory()
        {
            System.Random rand = new System.Random();
            int idx = rand.Next(0, m_incorrectNotifIds.Length);
            string lang = m_persisters.GetSettingsData().Lang;
            m_storyTextView.ShowText(m_localizationManager.GetLocalizedText(lang, m_incorrectNotifIds[idx]));
        }

        public void InitGameController(IGameStarter gameStarter)
        {
            gameStarter.GetController<InventoryController>().AddInventoryListener(this);
            m_localizationManager = gameStarter.GetGameEngine().GetSystem<LocalizationManager>();
            m_persisters = gameStarter.GetGameEngine().GetSystem<BlythePersisters>();

            m_storyTextView.SetVisible(false);
        }

        public void StartGameController()
        {

        }

        public void OnAddInventory(AddInventoryEvent ev)
        {
            // Only items added for the first time produce a message; re-adds are silent.
            if(ev.m_isNew)
            {
                string lang = m_persisters.GetSettingsData().Lang;
                string pickId = "pick_inventory_prefix";
                string prefix = m_localizationManager.GetLocalizedText(lang, pickId);
                string text = m_localizationManager.GetLocalizedText(lang, ev.m_textId);
                // Prefix and item name are joined as given, so any spacing must be part of the
                // localized prefix. This message uses a fixed hex colour instead of the view's
                // default.
                m_storyTextView.ShowText(prefix + text, ColorExt.HexToColor("3498db"));
            }
        }

        public void OnWrongInventory(string incorrectNotifId)
        {
            
            // With no specific notification id, a random generic one is shown instead.
            if (string.IsNullOrEmpty(incorrectNotifId))
            {
                ShowRandomIncorrectInventory();
            }
            else
            {
                string lang = m_persisters.GetSettingsData().Lang;
                m_storyTextView.ShowText(m_localizationManager.GetLocalizedText(lang, incorrectNotifId));
            }
        }
    }
}
