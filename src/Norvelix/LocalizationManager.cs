/*
 * Holds every language's texts, loaded at construction from JSON resource files. Texts are looked
 * up by language and id, falling back first to the default language and then to "??". The ISystem
 * hooks do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

namespace Norvelix
{
    public class LocalizationManager : ISystem
    {
        #region Members
        /// <summary>
        /// Returned for any text that cannot be found. Callers such as the slide show compare
        /// against it to skip missing captions.
        /// </summary>
        public static readonly string DEFAULT_LOC_TEXT = "??";
        // data
        private string m_defaultLanguage;
        private Dictionary<string, Dictionary<string, object>> m_localizedTexts = new Dictionary<string, Dictionary<string, object>>();

        #endregion

        #region Init
        /// <summary>
        /// Only the dictionary values are used; they become both the resource name suffix and the
        /// language key. For example, path "Texts", prefix "loc_" and value "fr" load
        /// "Texts/loc_fr". A missing resource leaves textAsset null and the constructor throws, and
        /// a duplicate value makes Add throw.
        /// </summary>
        public LocalizationManager(Dictionary<string, string> languages, string path, string prefix, string defaultLanguage = "en")
        {
            foreach (KeyValuePair<string, string> lang in languages)
            {
                TextAsset textAsset = (TextAsset)Resources.Load(path + "/" + prefix + lang.Value, typeof(TextAsset));
                Dictionary<string, object> theTexts = MiniJSON.Json.Deserialize(textAsset.text) as Dictionary<string, object>;
                m_localizedTexts.Add(lang.Value, theTexts);
            }
            m_defaultLanguage = defaultLanguage;
        }
        #endregion

        #region Access
        /// <summary>
        /// The fallback applies only when lang itself is loaded: an unknown language goes straight
        /// to "??". For example, "fr" lacking "title" returns the default language's "title". The
        /// default language must be loaded, or that fallback lookup throws.
        /// </summary>
        public string GetLocalizedText(string lang, string textId)
        {
            if(!string.IsNullOrEmpty(textId) && m_localizedTexts.ContainsKey(lang))
            {
                object outT;
                bool isContain = m_localizedTexts[lang].TryGetValue(textId, out outT);
                if(isContain)
                {
                    return outT.ToString();
                }
                bool isInDefault = m_localizedTexts[m_defaultLanguage].TryGetValue(textId, out outT);
                if(isInDefault)
                {
                    return outT.ToString();
                }
            }
            return DEFAULT_LOC_TEXT;
        }
        #endregion

        #region ISystem
        public void InitSystem(GameEngine gameEngine)
        {
        }

        public void StartSystem()
        {
        }

        public void OnChangeScene(int index)
        {
        }
        #endregion
    }
}
