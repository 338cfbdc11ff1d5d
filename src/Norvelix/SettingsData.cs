using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Player settings saved by BlythePersisters. A new one, or a file without a language, reads
    /// "en".
    /// </summary>
    [System.Serializable]
    public class SettingsData
    {
        public const string DEFAULT_LANG = "en";

        [SerializeField]
        private string m_lang = DEFAULT_LANG;

        /// <summary>
        /// The language id used for every localized text lookup.
        /// </summary>
        public string Lang
        {
            get { return m_lang; }
            set { m_lang = value; }
        }
    }
}
