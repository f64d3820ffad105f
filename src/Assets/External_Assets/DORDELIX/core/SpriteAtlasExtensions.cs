using UnityEngine;
using UnityEngine.UI;

namespace Assets.External_Assets.DORDELIX.core
{
    /// <summary>
    /// Where a SpriteRenderer's or Image's sprite sits in its texture, for the effect shaders that
    /// must know the sprite's part of an atlas.
    /// </summary>
    public static class SpriteAtlasExtensions
    {
        /// <summary>
        /// True when the sprite is only a part of its texture (cut from an atlas).
        /// </summary>
        public static bool IsSubTexture(this SpriteRenderer renderer)
        {
            return IsPartOfTexture(renderer.sprite);
        }

        public static bool IsSubTexture(this Image image)
        {
            return IsPartOfTexture(image.sprite);
        }

        /// <summary>
        /// The sprite's rectangle in texture coordinates as (uMin, vMin, uMax, vMax); the whole
        /// texture, (0, 0, 1, 1), when there is no sprite.
        /// </summary>
        public static Vector4 GetUvInAtlasVector4(this SpriteRenderer renderer)
        {
            return UvInTexture(renderer.sprite);
        }

        public static Vector4 GetUvInAtlasVector4(this Image image)
        {
            return UvInTexture(image.sprite);
        }

        private static bool IsPartOfTexture(Sprite sprite)
        {
            if (sprite == null || sprite.texture == null)
            {
                return false;
            }
            Rect rect = sprite.rect;
            return rect.x != 0 || rect.y != 0 || rect.width != sprite.texture.width || rect.height != sprite.texture.height;
        }

        private static Vector4 UvInTexture(Sprite sprite)
        {
            if (sprite == null || sprite.texture == null)
            {
                return new Vector4(0, 0, 1, 1);
            }
            Rect rect = sprite.rect;
            float width = sprite.texture.width;
            float height = sprite.texture.height;
            return new Vector4(rect.x / width, rect.y / height, (rect.x + rect.width) / width, (rect.y + rect.height) / height);
        }
    }
}
