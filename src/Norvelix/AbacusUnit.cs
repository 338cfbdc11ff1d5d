using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
	public class AbacusUnit : MonoBehaviour
	{
		public TweenData m_tweenData;
		private Image m_image;
		private ImageUtil m_imageUtil;
		private TransitionUtil m_transitionUtil = new TransitionUtil();

		public void Setup()
		{
			m_image = GetComponent<Image>();
			m_imageUtil = new ImageUtil(m_image);
		}

		/// <summary>
		/// force snaps the bead instantly. Otherwise a move still playing is finished at once
		/// before the new one starts, so the bead follows every move of its container.
		/// </summary>
		public void SetPos(Vec2 to, bool force = false)
		{
			if (force)
			{
				m_imageUtil.SetPos(new Vector2(to.m_x, to.m_y));
			}
			else
			{
				if (m_transitionUtil.IsPlaying(m_image))
				{
					m_transitionUtil.SetComplete(m_image);
				}
				m_transitionUtil.SetMove(m_image.rectTransform, new InterpolationData(to, m_tweenData));
			}
		}
	}
}
