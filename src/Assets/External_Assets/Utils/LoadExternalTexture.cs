using System.Collections;
using Assets.External_Assets.DORDELIX.core;
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    /// <summary>
    /// Downloads a picture and shows it on this object's Image (or SpriteRenderer). Until it has
    /// arrived, and when the download fails, the current picture stays.
    /// </summary>
    public class LoadExternalTexture : MonoBehaviour
    {
        private Coroutine m_loading;

        /// <summary>
        /// Starts loading url; a load still running is dropped for it.
        /// </summary>
        public void SetTextureAsych(string url)
        {
            if (m_loading != null)
            {
                StopCoroutine(m_loading);
            }
            m_loading = StartCoroutine(Load(url));
        }

        private IEnumerator Load(string url)
        {
            WWW www = new WWW(url);
            yield return www;
            m_loading = null;

            if (!string.IsNullOrEmpty(www.error) || www.texture == null)
            {
                Debug.LogWarning("LoadExternalTexture: " + url + " not loaded: " + www.error);
                yield break;
            }

            Texture2D texture = www.texture;
            RendererWrapper renderer = new RendererWrapper();
            renderer.SetGameObject(gameObject);
            renderer.SetSprite(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
        }
    }
}
