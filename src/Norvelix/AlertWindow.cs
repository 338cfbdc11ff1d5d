using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Norvelix
{
    /// <summary>
    /// A yes/no alert, set up fluently: ShowAlert(text).SetCallbackYes(true, onYes).SetCallbackNo(true).
    /// A tap on either button hides the window, then runs that button's callback.
    /// </summary>
    public class AlertWindow : MonoBehaviour
    {
        #region Members
        public Text m_text;
        public GameObject m_yesButton;
        public GameObject m_noButton;

        private Action m_onYes;
        private Action m_onNo;
        #endregion

        /// <summary>
        /// Registers the button taps once and hides the window.
        /// </summary>
        public void Setup()
        {
            new TapController(m_yesButton).AddTapEvent(OnTapYes);
            new TapController(m_noButton).AddTapEvent(OnTapNo);
            gameObject.SetActive(false);
        }

        #region Access
        /// <summary>
        /// Shows the text with both buttons and no callbacks.
        /// </summary>
        public AlertWindow ShowAlert(string text)
        {
            m_text.text = text;
            m_onYes = null;
            m_onNo = null;
            m_yesButton.SetActive(true);
            m_noButton.SetActive(true);
            gameObject.SetActive(true);
            return this;
        }

        /// <summary>
        /// isShown tells whether the yes button shows.
        /// </summary>
        public AlertWindow SetCallbackYes(bool isShown, Action callback = null)
        {
            m_yesButton.SetActive(isShown);
            m_onYes = callback;
            return this;
        }

        /// <summary>
        /// isShown tells whether the no button shows.
        /// </summary>
        public AlertWindow SetCallbackNo(bool isShown, Action callback = null)
        {
            m_noButton.SetActive(isShown);
            m_onNo = callback;
            return this;
        }
        #endregion

        #region InputHandler
        void OnTapYes(BaseEventData baseEvent)
        {
            Answer(m_onYes);
        }

        void OnTapNo(BaseEventData baseEvent)
        {
            Answer(m_onNo);
        }

        /// <summary>
        /// The window is hidden and cleared before the callback, so the callback may open
        /// another alert.
        /// </summary>
        private void Answer(Action callback)
        {
            m_onYes = null;
            m_onNo = null;
            gameObject.SetActive(false);
            if (null != callback)
            {
                callback();
            }
        }
        #endregion
    }
}
