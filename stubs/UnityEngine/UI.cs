// Plain stand-in for the Unity engine: the UI components (UnityEngine.UI Graphic, Image, Text,
// layout groups; UnityEngine.CanvasGroup) and Sprite. Nothing is drawn: they only hold the state
// the scripts read and write. Serialized state sits in [SerializeField] private fields, so
// Instantiate copies it.
using System;

namespace UnityEngine
{
    /// <summary>
    /// An image asset. Blank here: only a name and a native size (used by Image.SetNativeSize).
    /// The stand-in's Resources makes one per .png: new Sprite(fileNameWithoutExtension, width, height).
    /// </summary>
    public class Sprite : Object
    {
        private readonly Rect m_rect;

        /// <summary>A blank sprite of 100 x 100.</summary>
        public Sprite(string name)
            : this(name, 100f, 100f)
        {
        }

        public Sprite(string name, float width, float height)
        {
            this.name = name;
            m_rect = new Rect(0f, 0f, width, height);
        }

        /// <summary>The sprite's area in its texture; its size is the native size.</summary>
        public Rect rect { get { return m_rect; } }
    }

    /// <summary>
    /// Fades and blocks input for the object and its children. A group with blocksRaycasts off
    /// (here or above) keeps the stand-in's EventSystem from clicking or dragging there.
    /// </summary>
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private bool m_BlocksRaycasts = true;

        /// <summary>Clamped to [0, 1].</summary>
        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public bool blocksRaycasts
        {
            get { return m_BlocksRaycasts; }
            set { m_BlocksRaycasts = value; }
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Base of the drawn UI elements: a colour on a RectTransform.</summary>
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>Whether the element can receive pointer events (kept, not otherwise used here).</summary>
        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>Sizes the element to its content; the base has none.</summary>
        public virtual void SetNativeSize()
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    /// <summary>Shows a sprite.</summary>
    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>Sets the rect's sizeDelta to the sprite's size; nothing without a sprite.</summary>
        public override void SetNativeSize()
        {
            if (null != m_Sprite)
            {
                rectTransform.sizeDelta = m_Sprite.rect.size;
            }
        }
    }

    /// <summary>Shows a string.</summary>
    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = "";

        /// <summary>null reads back as "".</summary>
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    /// <summary>
    /// Arranges its children. The stand-in does no layout: a layout group only marks the parent
    /// the scripts put children under. Add a HorizontalLayoutGroup or VerticalLayoutGroup.
    /// </summary>
    public abstract class LayoutGroup : MonoBehaviour
    {
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
