using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Finds sprites by name in the Resources folder m_spriteFolder and keeps the ones found.
    /// </summary>
    public class TextureManager : MonoBehaviour, ISystem
    {
        #region Members
        public string m_spriteFolder = "sprites";
        private Dictionary<string, Sprite> m_sprites = new Dictionary<string, Sprite>();
        #endregion

        #region ISystem
        public void InitSystem(GameEngine gameEngine)
        {
        }

        public void StartSystem()
        {
        }

        public void OnChangeScene(int index)
        {
        }
        #endregion

        #region Access
        /// <summary>
        /// Returns null, and keeps nothing, for an empty or unknown name.
        /// </summary>
        public Sprite GetSprite(string spriteName)
        {
            if (string.IsNullOrEmpty(spriteName))
            {
                return null;
            }

            Sprite sprite = null;
            if (!m_sprites.TryGetValue(spriteName, out sprite))
            {
                sprite = Resources.Load<Sprite>(m_spriteFolder + "/" + spriteName);
                if (null == sprite)
                {
                    Debug.LogWarning("sprite not found : " + spriteName);
                    return null;
                }
                m_sprites.Add(spriteName, sprite);
            }

            return sprite;
        }
        #endregion
    }
}
