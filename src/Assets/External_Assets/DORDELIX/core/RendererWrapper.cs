using UnityEngine;
using UnityEngine.UI;

namespace Assets.External_Assets.DORDELIX.core
{
    /// <summary>
    /// One face over the two things that draw a sprite, so an effect works the same on a
    /// SpriteRenderer or on a UI Image. The SpriteRenderer wins when an object has both.
    /// </summary>
    public class RendererWrapper
    {
        private SpriteRenderer m_spriteRenderer;
        private Image m_image;

        public void SetGameObject(GameObject target)
        {
            m_spriteRenderer = target.GetComponent<SpriteRenderer>();
            m_image = m_spriteRenderer == null ? target.GetComponent<Image>() : null;
        }

        /// <summary>
        /// False until SetGameObject found a SpriteRenderer or an Image.
        /// </summary>
        public bool IsRendererSupport()
        {
            return m_spriteRenderer != null || m_image != null;
        }

        /// <summary>
        /// Shows or hides the drawing without touching the object.
        /// </summary>
        public void SetVisible(bool visible)
        {
            if (m_spriteRenderer != null)
            {
                m_spriteRenderer.enabled = visible;
            }
            else if (m_image != null)
            {
                m_image.enabled = visible;
            }
        }

        public void SetSprite(Sprite sprite)
        {
            if (m_spriteRenderer != null)
            {
                m_spriteRenderer.sprite = sprite;
            }
            else if (m_image != null)
            {
                m_image.sprite = sprite;
            }
        }

        /// <summary>
        /// The material drawn now: the renderer's shared one, or the Image's.
        /// </summary>
        public Material GetMaterial()
        {
            if (m_spriteRenderer != null)
            {
                return m_spriteRenderer.sharedMaterial;
            }
            if (m_image != null)
            {
                return m_image.material;
            }
            return null;
        }

        public void SetMaterial(Material material)
        {
            if (m_spriteRenderer != null)
            {
                m_spriteRenderer.sharedMaterial = material;
            }
            else if (m_image != null)
            {
                m_image.material = material;
            }
        }
    }
}
