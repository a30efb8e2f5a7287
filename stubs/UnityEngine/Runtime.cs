// Stand-in for the Unity engine's runtime services: Time, Input, Screen, Debug, PlayerPrefs,
// Resources, Application, WWW and the yield instructions, with the engine's enums and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the engine's global services as static state, with per-frame values moved on through
    /// the internal Advance, BeginFrame, EndFrame and Reset methods. Values that Unity reads from
    /// the device, such as screen size, platform and language, are fixed here, and PlayerPrefs
    /// lives only in memory.
    /// </summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1;
        internal static void Advance(float dt) { deltaTime = dt * timeScale; time += deltaTime; frameCount++; }
        internal static void Reset() { time = deltaTime = 0; frameCount = 0; timeScale = 1; }
    }

    public static class Input
    {
        static bool down;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        /// <summary>
        /// Only button 0 ever reports a press, and only in a frame begun with a click, whereas
        /// Unity reports each mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => down && button == 0;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        internal static void BeginFrame(Vector2? click, List<KeyCode> pressed)
        {
            down = click.HasValue;
            if (click.HasValue) mousePosition = click.Value;
            keys.UnionWith(pressed);
        }
        internal static void EndFrame() { down = false; keys.Clear(); }
        internal static void Reset() { EndFrame(); mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 unless code assigns the fields, whereas Unity reports the real
        /// display and lets no one write these values.
        /// </summary>
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Debug
    {
        static void Write(string kind, object message)
        {
            Host.Log.Add(kind + ": " + message);
        }
        public static void Log(object message) => Write("Log", message);
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteKey(string key) => prefs.Remove(key);
        public static void DeleteAll() => prefs.Clear();
        /// <summary>
        /// Does nothing here, and prefs are kept only in memory, so they are lost when the process
        /// ends; Unity writes them to disk.
        /// </summary>
        public static void Save() { }
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
    }

    /// <summary>Reads the Resources folders that ship beside the game (copied to the output's Resources folder).</summary>
    public static class Resources
    {
        static Dictionary<string, string> files;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path) as T;
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            files ??= Directory.Exists(dir)
                ? Directory.GetFiles(dir, "*", SearchOption.AllDirectories).ToDictionary(
                    f => Path.ChangeExtension(Path.GetRelativePath(dir, f), null).Replace('\\', '/').ToLowerInvariant(), f => f)
                : new Dictionary<string, string>();
            string key = path.ToLowerInvariant();
            if (loaded.TryGetValue(key, out var asset)) return asset;
            if (!files.TryGetValue(key, out var file)) return null;
            string name = Path.GetFileNameWithoutExtension(file);
            byte[] bytes = File.ReadAllBytes(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png": case ".jpg": asset = new Texture2D(2, 2); ((Texture2D)asset).LoadImage(bytes); break;
                case ".prefab": asset = Host.Prefab(name); break;
                case ".ttf": case ".otf": asset = new Font(); break;
                case ".wav": case ".ogg": case ".mp3": asset = new AudioClip(); break;
                default: asset = new TextAsset(Encoding.UTF8.GetString(bytes)); break;
            }
            asset.name = name;
            return loaded[key] = asset;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; }
        public static string version = "1.0";
        /// <summary>
        /// Always Android and English here, whatever the machine, where Unity reports the running
        /// platform and the system's language.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static void LoadLevel(string name) => Host.RequestLoad(name);
        public static void LoadLevel(int index) => Host.RequestLoad(Host.SceneName(index));
        public static AsyncOperation LoadLevelAsync(string name) { Host.RequestLoad(name); return new AsyncOperation(); }
        /// <summary>
        /// Records and logs the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Host.OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Only logs, whereas Unity closes the player.
        /// </summary>
        public static void Quit() => Debug.Log("Quit");
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class AsyncOperation : YieldInstruction { }

    /// <summary>Downloads http(s) and file addresses for real, before the constructor returns, so
    /// `yield return www` resumes in the next frame; any other address ends with an error.</summary>
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        Texture2D tex;
        public byte[] bytes { get; private set; } = Array.Empty<byte>();
        public string error { get; private set; }
        public string text => Encoding.UTF8.GetString(bytes);

        public WWW(string url) : this(url, null) { }
        public WWW(string url, byte[] postData)
        {
            try
            {
                if (url.StartsWith("file://")) bytes = File.ReadAllBytes(new Uri(url).LocalPath);
                else if (url.StartsWith("http://") || url.StartsWith("https://"))
                {
                    var response = (postData == null ? http.GetAsync(url) : http.PostAsync(url, new ByteArrayContent(postData))).GetAwaiter().GetResult();
                    bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                else error = "Couldn't resolve host name: " + url;
            }
            catch (Exception e) { error = e.Message; }
        }

        public Texture2D texture
        {
            get
            {
                if (tex == null) { tex = new Texture2D(8, 8); tex.LoadImage(bytes); }
                return tex;
            }
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum KeyCode { Escape, RightControl }
    public enum RuntimePlatform { Android }
    public enum SystemLanguage { English }
    public enum TextAnchor { MiddleLeft, MiddleCenter }
    public enum TextureFormat { RGB24 }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    /// <summary>
    /// Stand-in for the device behind Unity's Java bridge: it logs each call in Calls. Of the calls
    /// that answer a string, getVersionName answers the application's version; the others answer
    /// what a phone with no ad loaded, no referrer and no such game installed answers.
    /// </summary>
    public class AndroidJavaClass : IDisposable
    {
        public static readonly List<(string className, string method, object[] args)> Calls = new List<(string, string, object[])>();
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }

        public void CallStatic(string method, params object[] args)
        {
            Calls.Add((className, method, args));
            Debug.Log("Device " + className + "." + method + "(" + string.Join(", ", args) + ")");
        }

        public T CallStatic<T>(string method, params object[] args)
        {
            CallStatic(method, args);
            object answer = method switch { "getVersionName" => Application.version, "isInstalled" => "false", _ => "" };
            return answer is T t ? t : default;
        }
        public void Dispose() { }
    }
}
