/*
 * Applies a saved RenderPersistent to a UI Image: visibility, size, position, color, rotation,
 * scale and then a sprite looked up by name. The ImageUtil is built in Awake, so SetSaveableData
 * must not run before Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
	public class SaveableImage : MonoBehaviour
	{
		public string m_id;
		public Image m_image;

		private ImageUtil m_imageUtil;

		private void Awake()
		{
			m_imageUtil = new ImageUtil(m_image);
		}

		public void SetSaveableData(RenderPersistent renderPersistent)
		{
			var renderData = renderPersistent.m_renderData;
			var transformData = renderPersistent.m_transformData;

			m_imageUtil.SetVisible(renderData.m_isVisible);
			m_imageUtil.SetSize(new Vector2(renderData.m_size.m_x, renderData.m_size.m_y));
			m_imageUtil.SetPos(new Vector2(transformData.m_pos.m_x, transformData.m_pos.m_y));
			m_imageUtil.SetColor(renderData.m_color);
			m_imageUtil.SetRotation(transformData.m_rotation);
			m_imageUtil.SetScale(new Vector2(transformData.m_scale.m_x, transformData.m_scale.m_y));
			// Without a GameEngine instance the sprite is left as it was and only the other
			// properties change.
			if (GameEngine.Instance)
			{
				Sprite newSprite = GameEngine.Instance.GetSystem<TextureManager>().GetSprite(renderPersistent.m_renderData.m_spriteName);
				m_imageUtil.SetSprite(newSprite);
			}

		}
	}
}
