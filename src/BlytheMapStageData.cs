/*
 * Serializable holder for a list of indicator positions as Vec2 values.
 */
using Norvelix;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct BlytheMapStageData
{
    public List<Vec2> m_indicatorPos;
}
