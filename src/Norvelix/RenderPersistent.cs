/*
 * Holds a serializable record pairing an id with render and transform data.
 * SaveableImage.SetSaveableData reads both parts, so both must be set before it is passed there.
 */
using System;

namespace Norvelix
{
	[Serializable]
	public class RenderPersistent
	{
		public string m_renderId;
		public RenderData m_renderData = null;
		public TransformData m_transformData = null;

		public RenderPersistent(string renderId, RenderData renderData, TransformData transformData)
		{
			this.m_renderId = renderId;
			this.m_renderData = renderData;
			this.m_transformData = transformData;
		}
	}
}
