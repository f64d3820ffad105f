// Stand-in for Unity's assets and renderers. Art (Sprite, Texture2D, AudioClip, Material, Shader,
// Font) is a blank placeholder with a name; a Renderer keeps its material and colour state only.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width = 1, height = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; name = "Texture2D"; }
        public Texture2D() : this(1, 1) { }
    }

    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D();
        public Rect rect => new Rect(0, 0, texture.width, texture.height);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
    }

    public class AudioClip : Object
    {
        public float length = 1;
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

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { name = "Material"; }
        public Material(Shader shader) { this.shader = shader; name = shader?.name; }
        public Material(Material source)
        {
            name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture;
        }
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_sharedMaterial = new Material();
        [System.NonSerialized] Material m_instance;
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material sharedMaterial { get => m_sharedMaterial; set { m_sharedMaterial = value; m_instance = null; } }
        /// Like Unity, the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get => m_instance ??= m_sharedMaterial == null ? null : new Material(m_sharedMaterial);
            set { m_sharedMaterial = value; m_instance = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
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
    }
}

namespace UnityEngine
{
    /// A particle system emits nothing headless: it plays from creation (or Play) for its duration.
    public class ParticleSystem : Component
    {
        public float duration = 1, playbackSpeed = 1;
        public Color startColor = Color.white;
        float m_playedAt = Time.time;
        public void Play() => m_playedAt = Time.time;
        public void Clear() { }
        public bool IsAlive() => (Time.time - m_playedAt) * playbackSpeed < duration;
    }
}
