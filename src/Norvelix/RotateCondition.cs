/*
 * Serializable list of float rotations that serves as a rotate condition.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    [System.Serializable]
    public struct RotateCondition
    {
        public List<float> m_rotations;
    }
}
