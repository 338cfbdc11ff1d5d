/*
 * Serializable list of TxtPerSlide entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    [System.Serializable]
    public struct TxtPerSlides
    {
		public List<TxtPerSlide> m_txtIds;

    }
}
