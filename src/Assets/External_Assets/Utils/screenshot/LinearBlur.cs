using UnityEngine;

namespace Assets.External_Assets.Utils.screenshot
{
    /// <summary>
    /// Box blur of a texture: each pass averages every pixel with its neighbours up to radius
    /// pixels away, first along rows, then along columns (edges average over the pixels that
    /// exist). Repeating the passes approaches a gaussian blur.
    /// </summary>
    public class LinearBlur
    {
        /// <summary>
        /// Blurs the image in place and returns it.
        /// </summary>
        public Texture2D Blur(Texture2D image, int radius, int iterations)
        {
            if (radius < 1 || iterations < 1)
            {
                return image;
            }

            int width = image.width;
            int height = image.height;
            Color[] pixels = image.GetPixels();
            Color[] buffer = new Color[pixels.Length];

            for (int i = 0; i < iterations; i++)
            {
                BlurPass(pixels, buffer, width, height, radius, true);
                BlurPass(buffer, pixels, width, height, radius, false);
            }

            image.SetPixels(pixels);
            image.Apply();
            return image;
        }

        private static void BlurPass(Color[] source, Color[] target, int width, int height, int radius, bool horizontal)
        {
            int lines = horizontal ? height : width;
            int length = horizontal ? width : height;
            for (int line = 0; line < lines; line++)
            {
                for (int i = 0; i < length; i++)
                {
                    Color sum = new Color(0, 0, 0, 0);
                    int count = 0;
                    int from = System.Math.Max(0, i - radius);
                    int to = System.Math.Min(length - 1, i + radius);
                    for (int k = from; k <= to; k++)
                    {
                        sum += source[horizontal ? line * width + k : k * width + line];
                        count++;
                    }
                    target[horizontal ? line * width + i : i * width + line] = sum / count;
                }
            }
        }
    }
}
