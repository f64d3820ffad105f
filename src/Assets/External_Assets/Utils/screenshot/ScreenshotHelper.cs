using UnityEngine;

namespace Assets.External_Assets.Utils.screenshot
{
    /// <summary>
    /// A sprite of the current screen, for blurred popup backgrounds. Headless there is nothing
    /// rendered, so it is a blank sprite of the screen's size (divided by the downsample).
    /// </summary>
    public static class ScreenshotHelper
    {
        public static Sprite TakeScreenshot(int blurSize = 0, int downsample = 1, int iterations = 1)
        {
            Texture2D texture = new Texture2D(Screen.width / downsample, Screen.height / downsample);
            texture.name = "Screenshot";
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }
}
