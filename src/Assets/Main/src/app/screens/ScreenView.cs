/*
 * Base view for screens and popups. Awake creates three completion signals, and by default Init,
 * FadeIn and FadeOut dispatch their signal at once, so an override that skips the base call
 * dispatches nothing unless it does so itself. Popups can take a screenshot of the scene as their
 * background; FadeOut destroys it.
 */
using Assets.External_Assets.DORDELIX.core;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using Assets.External_Assets.Utils.screenshot;

namespace Assets.Main.src.app.screens {
    public class ScreenView : MonoBehaviour, IScreenView {

        public Image BackgroundImage;

        public Signal SignalInitComplete {get; private set;}
        public Signal SignalFadeInComplete {get; private set;}
        public Signal SignalFadeOutComplete {get; private set;}

        private Material m_ShaderedMaterial;

        /// <summary>
        /// The signals exist only after Awake runs, so a subclass overriding Awake must call
        /// base.Awake before it uses them.
        /// </summary>
        protected virtual void Awake() {
            SignalInitComplete = new Signal();
            SignalFadeInComplete = new Signal();
            SignalFadeOutComplete = new Signal();
        }

        protected virtual void Start() {}

        protected virtual void Update() {}


        public virtual void RenderBackground() {
            if (BackgroundImage != null) {
                // Each call makes a new screenshot sprite and texture; FadeOut destroys both, so
                // calls are meant to alternate with FadeOut.
                BackgroundImage.sprite = ScreenshotHelper.TakeScreenshot();
                // The shared tint material is fetched on the first call and cached for later ones.
                if (m_ShaderedMaterial == null)
                {
                    m_ShaderedMaterial = SharedMST.Instance.MATERIAL_BASIC_TINT;
                }
                BackgroundImage.material = m_ShaderedMaterial;
                
            }
        }

        public virtual void Init(params object[] initParams) {            
            SignalInitComplete.Dispatch();
        }

        public virtual void FadeIn() {
            SignalFadeInComplete.Dispatch();
        }
        
        public virtual void FadeOut() {
            if (BackgroundImage != null) {
                // The texture is destroyed as well as the sprite, because destroying a sprite
                // leaves its texture in memory.
                Destroy(BackgroundImage.sprite.texture);
                Destroy(BackgroundImage.sprite);
            }

            SignalFadeOutComplete.Dispatch();
        }
    }
}
