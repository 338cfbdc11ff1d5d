using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// One line of a dialog: who speaks it and the localized text id it shows.
    /// </summary>
    [System.Serializable]
    public class DialogData
    {
        public string m_entityId;
        public string m_textId;
    }
}
