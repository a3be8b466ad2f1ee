// Stand-in for the Unity engine's value types and static services: vectors, colours, Time,
// Random, Debug, Input, Screen, Application, PlayerPrefs, Resources and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0f) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        /// <summary>
        /// Each float is compared exactly, while Unity's Vector3 == counts vectors within a tiny
        /// distance of each other as equal. Values that Unity calls equal after different
        /// arithmetic can therefore differ here.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object other) { return other is Vector3 v && this == v; }
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }
        public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1f, 1f, 1f); } }
        /// <summary>
        /// Each channel is compared exactly, while Unity's Color == allows the same tiny tolerance
        /// as its vector comparison.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object other) { return other is Color c && this == c; }
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int value) { return Math.Abs(value); }
    }

    public static class Random
    {
        static readonly System.Random _Random = new System.Random();
        /// <summary>The maximum is excluded.</summary>
        public static int Range(int min, int max) { return max <= min ? min : _Random.Next(min, max); }
        /// <summary>
        /// NextDouble never returns 1, so max itself is never returned. Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)_Random.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log.WriteLine(message); }
        public static void LogWarning(object message) { Engine.Log.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Engine.Log.WriteLine("Error: " + message); }

        public static void LogException(Exception exception)
        {
            Engine.Exceptions.Add(exception);
            Engine.Log.WriteLine("Exception: " + exception);
        }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    /// <summary>Set by the host frame by frame: the finger as mouse button 0, and the phone's back key as Escape.</summary>
    public static class Input
    {
        static bool _Down, _Held, _Up;
        static KeyCode _Key;

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 can ever report a press. Buttons 1 and 2, which Unity tracks as the right
        /// and middle buttons, are always false here.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && _Down; }
        public static bool GetMouseButton(int button) { return button == 0 && _Held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && _Up; }
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && _Key == key; }

        /// <summary>The finger's state for the coming frame.</summary>
        public static void SetFinger(Vector3 position, bool down, bool held, bool up)
        {
            mousePosition = position;
            _Down = down;
            _Held = held;
            _Up = up;
        }

        /// <summary>A key pressed in the coming frame.</summary>
        public static void PressKey(KeyCode key) { _Key = key; }

        internal static void EndFrame()
        {
            _Down = _Up = false;
            _Key = KeyCode.None;
        }

        internal static void Release()
        {
            EndFrame();
            _Held = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The host can set the size, while Unity's Screen.width and Screen.height are read-only.
        /// Both start at 720 by 1280.
        /// </summary>
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
    }

    public enum SystemLanguage { English, Korean, Japanese, Russian, Spanish, Chinese, French, Portuguese, Thai, Unknown }

    public static class Application
    {
        /// <summary>
        /// This is a fixed string that the host can overwrite; in Unity it is read-only and comes
        /// from the player settings.
        /// </summary>
        public static string version { get; set; } = "1.0.0";
        public static SystemLanguage systemLanguage { get { return Engine.SystemLanguage; } }
        public static string loadedLevelName { get { return Engine.LoadedLevelName; } }
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        /// <summary>No browser here: the address is printed.</summary>
        public static void OpenURL(string url) { Console.WriteLine("[open url] " + url); }
        /// <summary>Ends the host's run after the current command.</summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    /// <summary>Kept in memory; Save writes them to the host's file, which the next start reads.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store _Store = new Store();

        public static int GetInt(string key, int defaultValue = 0) { return _Store.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { _Store.Strings.Remove(key); _Store.Ints[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return _Store.Strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { _Store.Ints.Remove(key); _Store.Strings[key] = value; }
        public static bool HasKey(string key) { return _Store.Ints.ContainsKey(key) || _Store.Strings.ContainsKey(key); }

        public static void Save()
        {
            if (Engine.PrefsFile != null) File.WriteAllText(Engine.PrefsFile, JsonSerializer.Serialize(_Store));
        }

        internal static void Load()
        {
            _Store = Engine.PrefsFile != null && File.Exists(Engine.PrefsFile)
                ? JsonSerializer.Deserialize<Store>(File.ReadAllText(Engine.PrefsFile))
                : new Store();
        }

        internal static void Clear() { _Store = new Store(); }
    }

    /// <summary>
    /// Files under the game's Resources folder, copied beside the program. A ".prefab" file lists
    /// one component type a line; any other file loads as a TextAsset.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> _Loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!_Loaded.TryGetValue(path, out Object asset))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                if (file == null) return null;
                asset = file.EndsWith(".prefab") ? LoadPrefab(Path.GetFileName(path), File.ReadAllLines(file)) : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                _Loaded[path] = asset;
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        static GameObject LoadPrefab(string name, string[] componentTypes)
        {
            GameObject prefab = new GameObject(name, true);
            foreach (string typeName in componentTypes.Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
                prefab.AddComponent(type);
            }
            return prefab;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// No tag is checked; the first Camera that FindObjectOfType gives back is returned. Unity
        /// returns an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

        /// <summary>Screen pixels to world units: the screen's centre at the camera, half its height one unit.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = Screen.height / 2f;
            return transform.position + new Vector3((position.x - Screen.width / 2f) / unit, (position.y - Screen.height / 2f) / unit, position.z);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadLevel(sceneName); }
    }
}

// Namespaces that TicketAD and ShopManager import and use nothing from.
namespace UnityEngine.UI
{
    internal static class Placeholder { }
}

namespace UnityEngine.Purchasing
{
    internal static class Placeholder { }
}
