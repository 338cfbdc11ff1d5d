using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    /// <summary>
    /// A speaker slot of the dialog box. It takes the actor given by SetDialogEntityData, showing
    /// its name and sprite, and types that actor's lines into m_text.
    /// </summary>
    public class DialogEntity : DialogText
    {
        public Text m_actorName;
        public Image m_actorImage;

        private TextureManager m_textureManager;
        private DialogEntityData m_entityData;

        /// <summary>
        /// The actor id this slot speaks for; null until SetDialogEntityData.
        /// </summary>
        public string EntityId
        {
            get { return m_entityData.m_entityId; }
        }

        /// <summary>
        /// Call before SetDialogEntityData, which needs the TextureManager for the actor's sprite.
        /// </summary>
        public void Init(IGameStarter gameStarter)
        {
            m_textureManager = gameStarter.GetGameEngine().GetSystem<TextureManager>();
        }

        /// <summary>
        /// Replaces the actor; the name is shown as given and the sprite is looked up by name.
        /// </summary>
        public void SetDialogEntityData(DialogEntityData data)
        {
            m_entityData = data;

            if (null != m_actorName)
            {
                m_actorName.text = data.m_actorName;
            }

            if (null != m_actorImage && null != m_textureManager)
            {
                m_actorImage.sprite = m_textureManager.GetSprite(data.m_actorSprite);
            }
        }

        /// <summary>
        /// Puts the whole line into m_text; a TypeWriter given m_text afterwards reveals it.
        /// </summary>
        public void SetDialogText(string text)
        {
            m_text.text = text;
        }
    }
}
