// Stand-in for the Unity engine's built-in components and assets: physics on plain rectangles,
// cameras, audio, rendering state, textures and the old GUI. Nothing is drawn or heard; each keeps
// the state that the game sets so that the host and the tests can read it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>A force over one physics step of 0.02 s, on a body of mass 1.</summary>
        public void AddForce(Vector3 force) => velocity += force * 0.02f;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 center, size = Vector3.one;
    }
    public class BoxCollider : Collider { }
    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        /// <summary>Casts along z: hits the nearest collider whose box (centre and size, scaled) holds the ray's x and y.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = default;
            float best = maxDistance;
            foreach (var c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled))
            {
                Vector3 mid = c.transform.position + c.center, half = Vector3.Scale(c.size, c.transform.lossyScale) / 2;
                // Unity casts along the whole direction; here only the sign of its z counts, its x
                // and y are ignored, and a zero z is taken as forward.
                float d = (mid.z - ray.origin.z) * Math.Sign(ray.direction.z == 0 ? 1 : ray.direction.z);
                if (Math.Abs(ray.origin.x - mid.x) <= Math.Abs(half.x) && Math.Abs(ray.origin.y - mid.y) <= Math.Abs(half.y) && d >= 0 && d < best)
                {
                    best = d;
                    hit = new RaycastHit { collider = c };
                }
            }
            return hit.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>An orthographic view: the screen's height spans 2 x orthographicSize world units around the camera.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            // The offset runs along world x and y, where Unity uses the camera's right and up, so
            // a rotated camera gives other origins than in Unity.
            Vector3 o = transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, 0);
            return new Ray(o, transform.forward);
        }
    }

    public class AudioClip : Object { }
    public static class AudioListener { public static float volume = 1; }

    public class AudioSource : Behaviour
    {
        /// <summary>Every clip started on this source, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        public AudioClip clip;
        public bool loop;
        /// <summary>
        /// Stays true until Stop, whereas in Unity it turns false once a clip that does not loop
        /// has ended.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; played.Add(clip); }
        /// <summary>
        /// The delay is ignored and the clip starts at once; Unity starts it after delay seconds.
        /// </summary>
        public void PlayDelayed(float delay) => Play();
        public void PlayOneShot(AudioClip c) { isPlaying = true; played.Add(c); }
        public void Stop() => isPlaying = false;
    }

    public class Shader : Object
    {
        internal static readonly HashSet<string> keywords = new HashSet<string>();
        public static void EnableKeyword(string k) => keywords.Add(k);
        public static void DisableKeyword(string k) => keywords.Remove(k);
        public static bool IsKeywordEnabled(string k) => keywords.Contains(k);
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public Color color = Color.white;
        public Texture mainTexture;
        public void SetVector(string property, Vector4 v) => vectors[property] = v;
        public Vector4 GetVector(string property) => vectors.TryGetValue(property, out var v) ? v : default;
    }

    public class Renderer : Component
    {
        Material mat;
        public Material material { get => mat ??= new Material(); set => mat = value; }
    }
    public class MeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static bool fog;
        public static Color ambientSkyColor;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>Knows its size from the image bytes (PNG or JPEG); nothing is drawn.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>
        /// Nothing is read, unlike Unity, which copies screen pixels into the texture; Apply
        /// likewise uploads nothing, so EncodeToPNG stays blank.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        public bool LoadImage(byte[] data)
        {
            int Be(int at, int n) { int v = 0; for (int i = 0; i < n; i++) v = v << 8 | data[at + i]; return v; }
            if (data.Length > 24 && data[0] == 0x89 && data[1] == 'P') { width = Be(16, 4); height = Be(20, 4); return true; }
            for (int i = 2; data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length; i += 2 + Be(i + 2, 2))
                if (data[i + 1] >= 0xC0 && data[i + 1] <= 0xC3) { height = Be(i + 5, 2); width = Be(i + 7, 2); return true; }
            return false;
        }

        /// <summary>A blank PNG of this texture's size.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
                for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 3]);
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            void Chunk(string type, byte[] body)
            {
                byte[] head = Encoding.ASCII.GetBytes(type), all = head.Concat(body).ToArray();
                uint crc = 0xFFFFFFFF;
                foreach (byte b in all) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1)); }
                png.Write(Be32((uint)body.Length)); png.Write(all); png.Write(Be32(~crc));
            }
            Chunk("IHDR", Be32((uint)width).Concat(Be32((uint)height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
            Chunk("IDAT", raw.ToArray());
            Chunk("IEND", Array.Empty<byte>());
            return png.ToArray();
        }
        static byte[] Be32(uint v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// The rect and pivot are ignored; in Unity they pick the part of the texture shown and the
        /// sprite's origin.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public class Font : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class TextMesh : Component { public string text = ""; }

    public class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
        public Color color = Color.white;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        /// <summary>The pixel inset placed at the object's position, which counts in screen fractions.</summary>
        public Rect GetScreenRect() => new Rect(transform.position.x * Screen.width + pixelInset.x,
            transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
    }

    public class GUIStyleState { public Color textColor; }
    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>The labels drawn in the last frame's OnGUI calls.</summary>
        public static readonly List<string> labels = new List<string>();
        static int frame = -1;
        /// <summary>True when this frame's click lies in the rectangle (GUI rectangles count from the top left).</summary>
        public static bool Button(Rect r, Texture image, GUIStyle style) =>
            Input.GetMouseButtonDown(0) && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        public static void Label(Rect r, string text, GUIStyle style)
        {
            if (frame != Time.frameCount) { labels.Clear(); frame = Time.frameCount; }
            labels.Add(text);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { public Color color = Color.white; }
    public class Text : Graphic
    {
        public string text = "";
        public TextAnchor alignment;
    }
    public class Image : Graphic { public Sprite overrideSprite; }
    public class Button : MonoBehaviour { public Image image => GetComponent<Image>(); }
    public class Toggle : MonoBehaviour { public bool isOn; }
}
