/*
 * Serializable set of string fields holding an entity ID, actor name, sprite and face.
 */
using UnityEngine;

namespace Norvelix
{
    [System.Serializable]
    public struct DialogEntityData 
    {
        public string m_entityId;
        public string m_actorName;
        public string m_actorSprite;
        public string m_actorFace;
    }
}
