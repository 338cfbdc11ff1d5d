/*
 * Serializable text ID with a float delay and a float duration for one slide.
 */
using UnityEngine;


namespace Norvelix
{
    [System.Serializable]
	public struct TxtPerSlide
    {
        public string 	m_txtId;
		public float 	m_delay ;
		public float 	m_duration ;
    }
}
