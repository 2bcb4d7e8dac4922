// Stand-in for Unity's assets and the components of a device Unity drives (textures, sprites, sound,
// cameras, lights, renderers, colliders, physics, video): they keep their state and draw, play or hit nothing.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    internal static class Asset
    {
        /// <summary>Missing art: a blank placeholder named after its path.</summary>
        internal static Object Blank(Type type, string path)
        {
            Object o = type == typeof(Sprite) ? Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero)
                : type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Object) ? new Texture2D(2, 2)
                : type == typeof(AudioClip) ? new AudioClip()
                : type == typeof(Material) ? new Material((Shader)null)
                : type == typeof(Video.VideoClip) ? new Video.VideoClip()
                : typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type)
                : (Object)Activator.CreateInstance(type, true);
            o.name = System.IO.Path.GetFileName(path ?? "");
            return o;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }
        internal TextAsset(byte[] data) { this.data = data; }
        public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
        public byte[] bytes => data;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type t) => (ScriptableObject)Activator.CreateInstance(t, true);
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
        public int anisoLevel { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        byte[] encoded;
        public TextureFormat format { get; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) : this(width, height, format, mipChain) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height; this.format = format;
            pixels = new Color[Math.Max(0, width * height)];
        }
        /// <summary>Keeps the bytes as the image; the size stays as it was (no decoder).</summary>
        public bool LoadImage(byte[] data) { encoded = data; return data != null && data.Length > 0; }
        /// <summary>
        /// Gives back the bytes passed to LoadImage, if there were any, instead of encoding the
        /// current pixels. Unity always encodes what the texture holds now.
        /// </summary>
        public byte[] EncodeToPNG() => encoded ?? Png();
        /// <summary>The pixels as a PNG file: 8-bit RGBA, the top row first.</summary>
        byte[] Png()
        {
            var raw = new System.IO.MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[y * width + x];
                    raw.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4);
                }
            }
            var z = new System.IO.MemoryStream();
            using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new System.IO.MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, width); BigEndian(ihdr, 4, height); ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(System.IO.Stream png, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            png.Write(head, 0, 8);
            png.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
            }
            var tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            png.Write(tail, 0, 4);
        }
        /// <summary>
        /// Gives back the loaded bytes, or an empty array when there are none, and ignores quality.
        /// Unity encodes the pixels as JPG.
        /// </summary>
        public byte[] EncodeToJPG() => encoded ?? new byte[0];
        public byte[] EncodeToJPG(int quality) => EncodeToJPG();
        /// <summary>
        /// Out-of-range coordinates are always clamped here. Unity clamps or repeats them according
        /// to wrapMode.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels.Length == 0 ? Color.clear : pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public Color[] GetPixels(int x, int y, int w, int h)
        {
            var r = new Color[w * h];
            for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) r[j * w + i] = GetPixel(x + i, y + j);
            return r;
        }
        public void SetPixels(Color[] c) { pixels = (Color[])c.Clone(); }
        public void SetPixels(int x, int y, int w, int h, Color[] c) { for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) SetPixel(x + i, y + j, c[j * w + i]); }
        /// <summary>
        /// Copies nothing, so the pixels stay as they were. Unity reads the active render target
        /// into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public bool Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; return true; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture active { get; set; }
        public bool Create() => true;
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width, rect.height, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name ?? "" };
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => Create(texture, rect, pivot);
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader with that name. Unity gives null when no shader of that name
        /// exists.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; foreach (var p in source.props) props[p.Key] = p.Value; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public void SetColor(string name, Color c) => props[name] = c;
        public void SetFloat(string name, float f) => props[name] = f;
        public float GetFloat(string name) => props.TryGetValue(name, out var v) ? (float)v : 0;
        public void SetInt(string name, int i) => props[name] = i;
        public Texture GetTexture(string name) => props.TryGetValue(name, out var v) ? (Texture)v : null;
        public void SetTextureOffset(string name, Vector2 o) => props[name + "_offset"] = o;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Bounds bounds { get; set; }
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
        /// <summary>Joins the meshes' vertices, each moved by its instance's matrix, and their triangles.</summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes)
        {
            var v = new List<Vector3>(); var t = new List<int>();
            foreach (var c in combine)
            {
                if (c.mesh == null) continue;
                int offset = v.Count;
                foreach (var p in c.mesh.vertices) v.Add(c.transform.MultiplyPoint3x4(p));
                foreach (var i in c.mesh.triangles) t.Add(offset + i);
            }
            vertices = v.ToArray(); triangles = t.ToArray();
            RecalculateBounds();
        }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = default; return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (var v in vertices) b.Encapsulate(v);
            bounds = b;
        }
    }

    public struct CombineInstance { public Mesh mesh; public Matrix4x4 transform; public int subMeshIndex; }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public int channels { get; set; } = 1;
    }

    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();
        public Camera() { all.Add(this); }
        /// <summary>
        /// Falls back to any active camera when none is tagged MainCamera. Unity gives null in that
        /// case.
        /// </summary>
        public static Camera main => all.Find(c => c && c.isActiveAndEnabled && c.tag == "MainCamera") ?? all.Find(c => c && c.isActiveAndEnabled);
        /// <summary>
        /// Always the same camera as main. In Unity this is the camera rendering at that moment,
        /// and null outside rendering.
        /// </summary>
        public static Camera current => main;
        public float fieldOfView { get; set; } = 60;
        public float orthographicSize { get; set; } = 5;
        public bool orthographic { get; set; }
        public float farClipPlane { get; set; } = 1000;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float aspect { get; set; } = 16f / 9f;
        public void Render() { }

        // A pinhole projection from the camera's transform: enough for the project's screen/world conversions.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var local = transform.InverseTransformPoint(p);
            if (orthographic) return new Vector3(Screen.width / 2f + local.x / orthographicSize * Screen.height / 2f, Screen.height / 2f + local.y / orthographicSize * Screen.height / 2f, local.z);
            float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float z = Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
            return new Vector3(Screen.width / 2f + local.x / z * f, Screen.height / 2f + local.y / z * f, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            if (orthographic) return transform.TransformPoint(new Vector3((s.x - Screen.width / 2f) / (Screen.height / 2f) * orthographicSize, (s.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize, s.z));
            float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return transform.TransformPoint(new Vector3((s.x - Screen.width / 2f) / f * s.z, (s.y - Screen.height / 2f) / f * s.z, s.z));
        }
        // An orthographic camera's rays run parallel, along its view.
        public Ray ScreenPointToRay(Vector3 s) => orthographic ? new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), transform.forward)
            : new Ray(transform.position, ScreenToWorldPoint(new Vector3(s.x, s.y, 1)) - transform.position);
    }

    public enum LightType { Spot, Directional, Point, Area }
    public enum LightShadows { None, Hard, Soft }
    public enum LightRenderMode { Auto, ForcePixel, ForceVertex }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1;
        public float range { get; set; } = 10;
        public float spotAngle { get; set; } = 30;
        public LightShadows shadows { get; set; }
        public LightRenderMode renderMode { get; set; }
        public int cullingMask { get; set; } = -1;
    }

    public class Renderer : Component
    {
        Material[] mats = { new Material((Shader)null) };
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Gives the shared material itself, and sharedMaterial gives the same object. Unity hands
        /// out a per-renderer copy from material.
        /// </summary>
        public Material material { get => mats.Length > 0 ? mats[0] : null; set => mats = new[] { value }; }
        public Material sharedMaterial { get => material; set => material = value; }
        public Material[] materials { get => mats; set => mats = value ?? new Material[0]; }
        /// <summary>
        /// A box at the position, sized by lossyScale. Unity gives the world bounds of what is
        /// actually rendered.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        public int sortingOrder { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh { get; set; } }
    public class SpriteRenderer : Renderer { public Sprite sprite { get; set; } public Color color { get; set; } = Color.white; }
    public class MeshFilter : Component
    {
        Mesh m = new Mesh();
        public Mesh mesh { get => m; set => m = value; }
        public Mesh sharedMesh { get => m; set => m = value; }
    }

    public enum LineAlignment { View, Local, TransformZ = 1 }
    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public float startWidth { get; set; } = 1;
        public float endWidth { get; set; } = 1;
        public bool loop { get; set; }
        public int numCapVertices { get; set; }
        public int numCornerVertices { get; set; }
        public LineAlignment alignment { get; set; }
        public void SetPosition(int i, Vector3 p) { points[i] = p; }
        public void SetPositions(Vector3[] p) { points = (Vector3[])p.Clone(); }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        public virtual bool Raycast(Ray ray, out RaycastHit hit, float max)
        {
            // An axis-aligned box around the object's position and scale.
            var b = bounds; hit = default;
            float tmin = 0, tmax = max;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
                if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) return false; continue; }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            // The hit's normal stays zero. Unity gives the surface normal at the hit point.
            hit = new RaycastHit { collider = this, distance = tmin, point = ray.GetPoint(tmin) };
            return true;
        }
    }
    /// <summary>
    /// None of the collider subclasses override Raycast, so center, size, radius, height and mesh
    /// don't change a hit. Unity tests each collider's own shape.
    /// </summary>
    public class BoxCollider : Collider { public Vector3 center { get; set; } public Vector3 size { get; set; } = Vector3.one; }
    public class SphereCollider : Collider { public float radius { get; set; } = 0.5f; }
    public class CapsuleCollider : Collider { public float radius { get; set; } = 0.5f; public float height { get; set; } = 2; }
    public class MeshCollider : Collider { public Mesh sharedMesh { get; set; } public bool convex { get; set; } }
    public class CharacterController : Collider
    {
        /// <summary>
        /// Moves by the full motion with no collision and always reports None. Unity stops at
        /// colliders and reports which sides were touched.
        /// </summary>
        public CollisionFlags Move(Vector3 motion) { transform.position += motion; return CollisionFlags.None; }
    }
    public class Collider2D : Behaviour { public Vector2 offset { get; set; } public bool isTrigger { get; set; } }
    public class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; }
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity, -1);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray, out hit, maxDistance, -1);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default; bool any = false;
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
                if (c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0 && c.Raycast(ray, out var h, maxDistance) && (!any || h.distance < hit.distance)) { hit = h; any = true; }
            return any;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) => Raycast(new Ray(origin, direction), out hit, maxDistance);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(new Ray(origin, direction), out _, maxDistance);
        /// <summary>
        /// Gives at most the nearest hit. Unity gives every collider along the ray.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray) => Raycast(ray, out var h) ? new[] { h } : new RaycastHit[0];
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        bool playing;
        float startedAt;
        /// <summary>A clip plays for its length (a blank clip's is 0), or on and on when looping.</summary>
        public bool isPlaying { get => playing && (loop || Time.time - startedAt < (clip?.length ?? 0)); private set => playing = value; }
        public void Play() { isPlaying = clip != null; startedAt = Time.time; }
        public void Play(ulong delay) => Play();
        /// <summary>
        /// Plays nothing and leaves isPlaying unchanged. Unity plays the clip on top of any clip
        /// already playing.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Pausing is the same as stopping here, so a later Play starts the clip's timing again.
        /// Unity resumes from the paused point.
        /// </summary>
        public void Pause() { isPlaying = false; }
    }
    public class AudioListener : Behaviour { public static float volume { get; set; } = 1; }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
    public class AnimationClip : Object { public float length { get; set; } public WrapMode wrapMode { get; set; } }
    public class AnimationState { public string name; public float speed = 1; public float time; public float length; public WrapMode wrapMode; public AnimationClip clip; }
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get; private set; }
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState { name = name };
        public bool Play() { isPlaying = true; return true; }
        /// <summary>
        /// The name is ignored, and IsPlaying(name) gives the one shared flag. Unity tracks each
        /// clip by name.
        /// </summary>
        public bool Play(string name) { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
        public void Stop(string name) { isPlaying = false; }
        public bool IsPlaying(string name) => isPlaying;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
        public Canvas rootCanvas { get { Canvas c = this; foreach (var p in GetComponentsInParent<Canvas>()) c = p; return c; } }
        public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
    }
    public class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool interactable { get; set; } = true;
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }
        public static void DrawTexture(Rect r, Texture t) { }
        /// <summary>
        /// Always false, so no IMGUI button is ever clicked.
        /// </summary>
        public static bool Button(Rect r, string text) => false;
        public static void Label(Rect r, string text) { }
    }
    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) => false;
    }
    public class GUILayoutOption { }
    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8 }
    /// <summary>The IMGUI event that OnGUI reads; the host sets it when it plays pointer input.</summary>
    public class Event
    {
        public static Event current { get; set; } = new Event { type = EventType.Layout };
        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
        public Vector2 delta { get; set; }
        public KeyCode keyCode { get; set; }
        public bool control { get; set; }
        public bool shift { get; set; }
        public int button { get; set; }
        public void Use() { }
    }
    public class GUIStyle { public int fontSize { get; set; } }
}

namespace UnityEngine.Rendering
{
    // ThemeView and ToolElementView name this namespace in a using directive.
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object { public double length { get; set; } }
    public enum VideoSource { VideoClip, Url }
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }

    /// <summary>Plays nothing: a started video ends at once (loopPointReached), so what waits on its end goes on.</summary>
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);
        public VideoClip clip { get; set; }
        public string url { get; set; }
        public VideoSource source { get; set; }
        public VideoRenderMode renderMode { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Renderer targetMaterialRenderer { get; set; }
        public Texture texture => targetTexture;
        public bool isLooping { get; set; }
        public bool playOnAwake { get; set; }
        public bool isPlaying { get; private set; }
        public bool isPrepared { get; private set; }
        public double time { get; set; }
        public double length => clip?.length ?? 0;
        public ulong frame { get; set; }
        public ulong frameCount => 0;
        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;
        public event EventHandler started;
        public event ErrorEventHandler errorReceived;
        public void Prepare() { isPrepared = true; prepareCompleted?.Invoke(this); }
        public void Play()
        {
            isPlaying = true; isPrepared = true;
            started?.Invoke(this);
            // After 0.1 seconds a looping video fires loopPointReached once and stays playing.
            // Unity fires the event at the end of every loop.
            Engine.Delay(0.1f, () => { if (this == null || !isPlaying) return; if (!isLooping) isPlaying = false; loopPointReached?.Invoke(this); });
        }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; isPrepared = false; }
    }
}
