using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// A dialog read from scene data: the lines in the order they play and the actors, in the
    /// order of the scene's dialog entities.
    /// </summary>
    [System.Serializable]
    public class DialogSequenceData
    {
        public List<DialogData> m_dialogs;
        public List<DialogEntityData> m_dialogActors;

        public DialogSequenceData()
        {
            m_dialogs = new List<DialogData>();
            m_dialogActors = new List<DialogEntityData>();
        }
    }
}
