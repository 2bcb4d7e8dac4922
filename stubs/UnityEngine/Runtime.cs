// Stand-in for Unity's runtime services: Resources, AssetBundle, scenes (SceneManager, built from the host's
// scene table), Application, PlayerPrefs (a file under persistentDataPath), Screen, Input and Cursor.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Object) && Views.FindFile(path, ".prefab") != null)
            {
                if (prefabs.TryGetValue(path, out var cached) && cached) return cached;
                var file = Views.FindFile(path, ".prefab");
                // Resources.Load returns null in Unity when a resource is missing. Here a path
                // with no .prefab file gives an empty placeholder object instead. That placeholder
                // is kept out of the scene roots and cached like a real prefab.
                var go = file != null ? Views.Build(File.ReadAllText(file), Path.GetFileName(path), true) : Placeholder(path);
                return prefabs[path] = go;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                var file = Views.FindFile(path, ".txt", ".json", ".xml", ".bytes", ".csv", "");
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                if (type == typeof(TextAsset)) return null;
            }
            if (typeof(Component).IsAssignableFrom(type)) return ((GameObject)Load(path, typeof(GameObject))).GetComponent(type);
            // Any type other than prefabs, text and components gets whatever Asset.Blank builds,
            // instead of the null Unity returns when nothing is found at the path.
            return Asset.Blank(type, path);
        }

        static GameObject Placeholder(string path)
        {
            var go = new GameObject(Path.GetFileName(path));
            Engine.roots.Remove(go);
            return go;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(Views.Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(f => Path.Combine(path, Path.GetFileNameWithoutExtension(f)))
                .Distinct().Select(p => Load(p, typeof(T)) as T).Where(x => x != null).ToArray();
        }
        public static Object[] LoadAll(string path, Type type) => LoadAll<Object>(path).Where(type.IsInstanceOfType).ToArray();
        /// <summary>
        /// The asset is loaded at once, so the request is already finished when it is returned;
        /// Unity loads in the background.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest { asset = Load<T>(path) };
        /// <summary>
        /// Nothing is freed by either unload call, unlike Unity.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
        public static void UnloadAsset(Object asset) { }
        /// <summary>
        /// Unity's version also returns inactive objects and assets; this one returns just what
        /// Object.FindObjectsOfType returns.
        /// </summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.FindObjectsOfType<T>();
        public static Object[] FindObjectsOfTypeAll(Type type) => Object.FindObjectsOfType(type);
    }

    public class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }

    public class AssetBundle : Object
    {
        GameObject root;
        public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? LoadFromMemory(File.ReadAllBytes(path)) : null;
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            // The bytes are read as UTF-8 view text, not Unity's bundle format, and the whole
            // bundle becomes one built root.
            var text = System.Text.Encoding.UTF8.GetString(binary ?? new byte[0]);
            return new AssetBundle { root = Views.Build(text, "Bundle", true) };
        }
        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        /// <summary>
        /// The name is ignored and the root is returned, unlike Unity, which looks the asset up by
        /// name.
        /// </summary>
        public Object LoadAsset(string name) => root;
        public Object LoadAsset(string name, Type type) => type == typeof(GameObject) || type == typeof(Object) ? root : typeof(Component).IsAssignableFrom(type) ? root.GetComponent(type) : Asset.Blank(type, name);
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => new AssetBundleRequest { asset = LoadAsset<T>(name) };
        public bool Contains(string name) => root != null && root.name == name;
        public void Unload(bool unloadAllLoadedObjects) { }
    }
    public class AssetBundleCreateRequest : AsyncOperation { public AssetBundle assetBundle { get; internal set; } }
    public class AssetBundleRequest : AsyncOperation { public Object asset { get; internal set; } }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        /// <summary>
        /// Platform, version, play state and reachability are fixed values in this stub; Unity
        /// reports the real ones.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string version => "1.0.0";
        public static bool isPlaying => true;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>Set when the program asked to quit; the host stops.</summary>
        public static bool quitRequested { get; private set; }
        static bool quitting;
        /// <summary>As Unity's: each object's OnApplicationQuit hears it first, and one that calls CancelQuit keeps the program running.</summary>
        public static void Quit()
        {
            if (quitting) return;
            quitting = quitRequested = true;
            try { foreach (var g in Engine.AllObjects().ToArray()) g.SendMessage("OnApplicationQuit"); }
            finally { quitting = false; }
            if (quitRequested) Console.WriteLine("Application.Quit");
        }
        public static void CancelQuit() { quitRequested = false; }
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void ExternalCall(string functionName, params object[] args) => Console.WriteLine("ExternalCall " + functionName + "(" + string.Join(", ", args) + ")");
        public static void ExternalEval(string script) => Console.WriteLine("ExternalEval " + script);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> data;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
        static Dictionary<string, JsonElement> Data
        {
            get
            {
                if (data != null && loadedFrom == FilePath) return data;
                loadedFrom = FilePath;
                data = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
                return data;
            }
        }
        static string loadedFrom;
        /// <summary>
        /// Each setter rewrites the whole file at once; Unity keeps changes in memory until Save or
        /// quit.
        /// </summary>
        static void Put(string key, object value) { Data[key] = JsonSerializer.SerializeToElement(value); Save(); }
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        public static void SetString(string key, string value) => Put(key, value);
        public static void SetInt(string key, int value) => Put(key, value);
        public static void SetFloat(string key, float value) => Put(key, value);
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0);
        public static float GetFloat(string key, float defaultValue) => Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        public static void DeleteAll() { Data.Clear(); Save(); }
    }

    public struct Resolution { public int width, height, refreshRate; public override string ToString() => width + " x " + height; }
    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; }
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static Resolution[] resolutions => new[] { currentResolution };
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        /// <summary>
        /// The mode argument is ignored and fullScreen keeps its value, unlike Unity, which applies
        /// the mode.
        /// </summary>
        public static void SetResolution(int w, int h, FullScreenMode mode) { width = w; height = h; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Delete = 127, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, LeftControl = 306, RightControl = 305, LeftShift = 304, RightShift = 303, LeftAlt = 308, Mouse0 = 323, Mouse1 = 324 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public int fingerId; public Vector2 position, deltaPosition; public TouchPhase phase; }

    /// <summary>Nothing is pressed unless the host sets it.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static bool[] mouseButtons = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int i) => touches[i];
        public static bool GetKey(KeyCode k) => keys.Contains(k);
        /// <summary>
        /// Always false in this stub, unlike Unity, which looks the key up by name.
        /// </summary>
        public static bool GetKey(string name) => false;
        /// <summary>
        /// An axis name that was never set gives 0 here; Unity throws an ArgumentException for an
        /// axis not set up in its input settings.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
        public static bool GetMouseButton(int b) => mouseButtons[b];
        public static bool GetMouseButtonDown(int b) => mouseDown[b];
        public static bool GetMouseButtonUp(int b) => mouseUp[b];
    }

    /// <summary>This machine, as the legacy networking API names it.</summary>
    public static class Network
    {
        public static NetworkPlayer player => new NetworkPlayer { ipAddress = "127.0.0.1" };
    }
    public struct NetworkPlayer { public string ipAddress; }

    public enum CursorMode { Auto, ForceSoftware }
    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal static readonly Scene DontDestroy = new Scene { name = "DontDestroyOnLoad", buildIndex = -1 };
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public static bool operator ==(Scene a, Scene b) => a.name == b.name;
        public static bool operator !=(Scene a, Scene b) => a.name != b.name;
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        /// <summary>The host's scene table, in build order: each scene's name and its root objects, each a view
        /// path under Resources/ or "type:ComponentName" for a bare object holding that component.</summary>
        public static readonly List<(string name, string[] roots)> table = new List<(string, string[])>();
        internal static Scene current = new Scene { name = "", buildIndex = -1 };
        static (string name, AsyncOperation op)? pending;

        public static Scene GetActiveScene() => current;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(int index) => LoadScene(table[index].name);
        /// <summary>
        /// The mode is ignored, so an Additive load replaces the scene just as Single does. Outside
        /// a frame the load also runs at once, rather than on the next frame as in Unity.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            pending = (sceneName, null);
            if (Engine.inFrame == 0) RunPendingLoad();
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int index) => LoadSceneAsync(table[index].name);
        public static AsyncOperation LoadSceneAsync(int index, LoadSceneMode mode) => LoadSceneAsync(table[index].name, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            bool loaded = false;
            var op = new AsyncOperation();
            op.done = () => loaded;
            op.completed = () => loaded = true;
            // Progress jumps to 0.9 after a fixed 0.1 s delay rather than following real loading.
            Engine.Delay(0.1f, () => { op.progress = 0.9f; if (op.allowSceneActivation) pending = (sceneName, op); else Engine.Delay(0, () => WaitActivation(sceneName, op)); });
            return op;
        }
        static void WaitActivation(string sceneName, AsyncOperation op)
        {
            if (op.allowSceneActivation) pending = (sceneName, op);
            else Engine.Delay(0.05f, () => WaitActivation(sceneName, op));
        }

        internal static void RunPendingLoad()
        {
            if (pending == null) return;
            var (name, op) = pending.Value;
            pending = null;
            Load(name);
            op?.completed();
        }

        /// <summary>Destroys the old scene's objects (not DontDestroyOnLoad ones) and builds the named scene from the table.</summary>
        public static void Load(string sceneName)
        {
            int index = table.FindIndex(s => string.Equals(s.name, sceneName, StringComparison.OrdinalIgnoreCase));
            if (index < 0) throw new ArgumentException("Scene '" + sceneName + "' is not in the scene table");
            foreach (var go in Engine.roots.ToArray()) if (go.sceneRef != Scene.DontDestroy) Engine.DestroyNow(go);
            current = new Scene { name = table[index].name, buildIndex = index };
            Console.WriteLine("[scene] " + current.name);
            var built = new List<GameObject>();
            bool was = Engine.building;
            Engine.building = true;
            try
            {
                foreach (var root in table[index].roots)
                {
                    if (root.StartsWith("type:"))
                    {
                        var t = Members.FindType(root.Substring(5)) ?? throw new ArgumentException("no type " + root);
                        var go = new GameObject(t.Name);
                        go.AddComponent(t);
                        built.Add(go);
                        continue;
                    }
                    var file = Views.FindFile(root, ".prefab") ?? throw new ArgumentException("no view " + root);
                    built.Add(Views.Build(File.ReadAllText(file), Path.GetFileName(root), false));
                }
                foreach (var go in built) Views.WireAll(go, false);
            }
            finally { Engine.building = was; }
            foreach (var go in built) if (go.activeSelf) Engine.ActivationChanged(go, true);
            sceneLoaded?.Invoke(current, LoadSceneMode.Single);
        }
    }
}
