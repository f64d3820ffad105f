// Stand-in for Unity's assets and renderers. Art (Sprite, Texture2D, AudioClip, Material, Shader,
// Font) is a blank placeholder with a name; a Material keeps the shader properties set on it, a
// Renderer its material and colour state only.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureWrapMode { Repeat }
    public enum TextureFormat { RGB24 }
    public enum RenderTextureFormat { Default }

    public class Texture : Object
    {
        public int width = 1, height = 1;
        public TextureWrapMode wrapMode;
    }

    /// Keeps its pixels (blank: transparent black) for the code that reads and writes them; the
    /// camera renders nothing headless, so ReadPixels leaves them as they are.
    public class Texture2D : Texture
    {
        Color[] m_pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; name = "Texture2D"; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public Texture2D() : this(1, 1) { }
        public Color[] GetPixels() => (Color[])(m_pixels ??= new Color[width * height]).Clone();
        public void SetPixels(Color[] colors) => m_pixels = (Color[])colors.Clone();
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D();
        public Rect rect => new Rect(0, 0, texture.width, texture.height);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => Create(texture, rect, pivot);
    }

    public class AudioClip : Object
    {
        public float length = 1;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
        public bool SetData(float[] data, int offsetSamples) => true;
    }

    public class Font : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public byte[] bytes { get; internal set; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    /// Keeps the shader properties set on it by name; nothing draws with them.
    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector4> m_vectors = new Dictionary<string, Vector4>();
        readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> m_scales = new Dictionary<string, Vector2>();
        public Material() { name = "Material"; }
        public Material(Shader shader) { this.shader = shader; name = shader?.name; }
        public Material(Material source)
        {
            name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture;
            m_floats = new Dictionary<string, float>(source.m_floats);
            m_vectors = new Dictionary<string, Vector4>(source.m_vectors);
            m_textures = new Dictionary<string, Texture>(source.m_textures);
            m_offsets = new Dictionary<string, Vector2>(source.m_offsets);
            m_scales = new Dictionary<string, Vector2>(source.m_scales);
        }
        public void SetFloat(string name, float value) => m_floats[name] = value;
        public void SetInt(string name, int value) => m_floats[name] = value;
        public void SetVector(string name, Vector4 value) => m_vectors[name] = value;
        public void SetTexture(string name, Texture value) => m_textures[name] = value;
        public void SetTextureOffset(string name, Vector2 value) => m_offsets[name] = value;
        public void SetTextureScale(string name, Vector2 value) => m_scales[name] = value;
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_sharedMaterial = new Material();
        [System.NonSerialized] Material m_instance;
        public bool enabled = true;
        public int sortingOrder, sortingLayerID;
        public Material sharedMaterial { get => m_sharedMaterial; set { m_sharedMaterial = value; m_instance = null; } }
        /// Like Unity, the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get => m_instance ??= m_sharedMaterial == null ? null : new Material(m_sharedMaterial);
            set { m_sharedMaterial = value; m_instance = value; }
        }
        /// A renderer here draws with one material.
        public Material[] materials => material == null ? new Material[0] : new[] { material };
    }

    /// Only the Default layer exists headless; its ID is 0.
    public static class SortingLayer
    {
        public static int NameToID(string name) => 0;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }
}

namespace UnityEngine
{
    /// The main camera: screen and world coordinates coincide headless.
    public class Camera : Behaviour
    {
        static Camera s_main;
        public static Camera main => s_main ? s_main : (s_main = new GameObject("Main Camera").AddComponent<Camera>());
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public RenderTexture targetTexture;
        /// Renders nothing headless.
        public void Render() { }
    }
}

namespace UnityEngine
{
    /// A particle system emits nothing headless: it plays from creation (or Play) for its duration.
    public class ParticleSystem : Component
    {
        public float duration = 1, playbackSpeed = 1;
        public bool loop;
        public Color startColor = Color.white;
        float m_playedAt = Time.time;
        public void Play() => m_playedAt = Time.time;
        public void Clear() { }
        public bool IsAlive() => loop || (Time.time - m_playedAt) * playbackSpeed < duration;
    }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode { One, SrcAlpha }
}
