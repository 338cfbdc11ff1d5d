/*
 * Serializable struct that holds a single private m_viewId string.
 */
using UnityEngine;


namespace Norvelix
{
    [System.Serializable]
	public struct ViewData
	{
        private string m_viewId; 
    }
}
