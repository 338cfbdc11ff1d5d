/*
 * Fills a set of Text labels with localized strings. LocTextsManager needs Setup with the
 * LocalizationManager before SetTexts. As a language listener, it refills every LocText from its
 * own text id whenever the language changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    public class LocText : MonoBehaviour
    {
        public Text m_text;
        public string m_textId;

        public void SetLocText(string txt)
        {
            m_text.text = txt;
        }
    }

    public class LocTextsManager : MonoBehaviour, ISelectLangListener
    {
        // systems
        private LocalizationManager m_locManager;

        public List<LocText> m_locTexts = new List<LocText>();

        public void Setup(LocalizationManager locManager)
        {
            m_locManager = locManager;
        }

        /// <summary>
        /// A missing or empty m_textId shows "??" in that label rather than leaving the old text.
        /// </summary>
        public void SetTexts(string lang)
        {
            for(int i = 0; i < m_locTexts.Count; i++)
            {
                m_locTexts[i].SetLocText(m_locManager.GetLocalizedText(lang, m_locTexts[i].m_textId));
            }
        }

        #region ISelectLangListener
        public void OnChangeLang(string langId)
        {
            SetTexts(langId);
        }
        #endregion
    }
}
