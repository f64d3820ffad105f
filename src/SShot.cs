/*
 * Periodically replaces the UI with a blurred screenshot. Update counts frames: at frame 250 it
 * captures a camera into a low-resolution texture, blurs it, shows it on a SpriteRenderer and
 * hides the canvas. At frame 500 it frees the capture, shows the canvas again and restarts the
 * count.
 */
using Assets.External_Assets.Utils.screenshot;
using UnityEngine;

public class SShot : MonoBehaviour
{
    public Camera _camera;
    public SpriteRenderer sriteRenderer;

    private RenderTexture renderTexture;
    private Texture2D virtualPhoto;
    private LinearBlur blurFunction;

    public GameObject canvas;

    [Range(16, 512)]
    public int WidthSize = 64;

    [Range(0, 10)]
    public int BlurRadius = 1;

    [Range(0, 10)]
    public int BlurIterations = 1;

    // Use this for initialization
    void Start()
    {
        this.blurFunction = new LinearBlur();
    }

    private int iterator;
    // Update is called once per frame

    void Update()
    {
        iterator++;

        // Disposing first frees the previous capture before a new one is made.
        if (iterator == 250)
        {
            DisposeScreen();
            CreateScreen();

            canvas.SetActive(false);
        }

        if (iterator == 500)
        {
            DisposeScreen();
            canvas.SetActive(true);
            iterator = 0;
        }
    }

    public void DisposeScreen()
    {
        // The sprite is destroyed only when a capture exists, since both are created together in
        // CreateScreen.
        if (virtualPhoto != null)
        {
            Destroy(virtualPhoto);
            virtualPhoto = null;

            Destroy(sriteRenderer.sprite);
            sriteRenderer.sprite = null;
        }
    }

    public void CreateScreen()
    {
        // The height keeps the screen's aspect ratio. With WidthSize 64 on a 1080×1920 screen, the
        // ratio is about 1.778, so the height is (int)113.8 = 113.
        float screenRatioHW = (float)Screen.height / (float)Screen.width;

        int width = WidthSize;
        int height = (int)(width * screenRatioHW);

        renderTexture = new RenderTexture(width, height, 24, RenderTextureFormat.Default);

        _camera.targetTexture = renderTexture;
        _camera.Render();

        // ReadPixels copies from the active render target, so the camera's texture must be made
        // active first.
        RenderTexture.active = renderTexture;

        this.virtualPhoto = new Texture2D(width, height, TextureFormat.RGB24, false);

        virtualPhoto.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        virtualPhoto.Apply();

        virtualPhoto = blurFunction.Blur(virtualPhoto, BlurRadius, BlurIterations);

        RenderTexture.active = null;

        _camera.targetTexture = null;
        Destroy(renderTexture);

        // With one pixel per world unit and a centred pivot, the sprite's size in units equals the
        // texture size.
        this.sriteRenderer.sprite = Sprite.Create(virtualPhoto, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 1f);

        //scale
        float iphonssRatio = 1.666666666666666f;
        float ratio = (float)Screen.width / (float)Screen.height;

        // For aspect ratios up to about 1.667, the sprite is scaled to 800 units wide (64 px gives
        // 12.5). On wider screens, it is scaled to the screen width in units instead.
        if (iphonssRatio >= ratio)
        {
            sriteRenderer.transform.localScale = new Vector3(800f / width, 800f / width, 1);
        }
        else
        {
            sriteRenderer.transform.localScale = new Vector3((float)Screen.width / width, (float)Screen.width / width, 1);
        }
    }
}
