/*
 * Optional scale and rotation data, each paired with a bool that says whether it is present.
 */
using UnityEngine;

namespace Norvelix
{
    [System.Serializable]
    public struct TransitionTransformData 
    {
        public bool                 m_hasScale;
        public ScaleData            m_scale;
        public bool                 m_hasRotation;
        public RotationData         m_rotation;
    }
}
