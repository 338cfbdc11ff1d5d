/*
 * One language-choice button. SetButtonImage stores the controller and language id, sets the
 * sprite and registers the tap handler, so it must run before any tap. A tap reports the language
 * to the controller, which then calls ToggleGlow on every button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    public class SelectLangButton : MonoBehaviour
    {
        #region Members
        private string m_languageId;

        public Image m_buttonImage;
        public GameObject m_glow;

        private SelectLangController m_controller;

        private TapController m_tapController;
        #endregion

        #region Callbacks
        public void SetButtonImage(SelectLangController controller, Sprite btnSprite, string langId)
        {
            m_controller = controller;
            m_languageId = langId;
            m_buttonImage.sprite = btnSprite;
            m_tapController = new TapController(gameObject);
            m_tapController.AddTapEvent(OnTap);
        }

        /// <summary>
        /// The glow turns on only on the button whose id equals langId and off on all others.
        /// </summary>
        public void ToggleGlow(string langId)
        {
            m_glow.SetActive(langId == m_languageId);
        }
        #endregion

        #region InputHandler
        void OnTap(UnityEngine.EventSystems.BaseEventData baseEvent)
        {
            m_controller.OnSetLanguage(m_languageId);
        }
        #endregion
    }
}
