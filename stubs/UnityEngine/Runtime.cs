// Stands in for the Unity engine: Application, Resources, PlayerPrefs, Time, Debug, Input, Screen, Physics and the other runtime services.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        public static bool isEditor { get { return false; } }

        public static bool isPlaying { get { return true; } }

        /// <summary>Loads the scene at the end of the current frame (see Host.LoadScene).</summary>
        public static void LoadLevel(string name) { Host.pendingLevel = name; }

        /// <summary>
        /// Only writes the address to the console; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }

        public byte[] bytes { get; internal set; }
    }

    /// <summary>
    /// Reads Host.ResourcesRoot: text from path.json, .txt, .bytes or no extension; other assets
    /// come from Host.LoadAsset or are blank placeholders named after the path's last part.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var key = systemTypeInstance.FullName + ":" + path;
            Object asset;
            if (cache.TryGetValue(key, out asset))
            {
                return asset;
            }
            asset = LoadNew(path, systemTypeInstance);
            if (!(asset is null))
            {
                cache[key] = asset;
            }
            return asset;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var pair in new List<KeyValuePair<string, Object>>(cache))
            {
                if (ReferenceEquals(pair.Value, assetToUnload))
                {
                    cache.Remove(pair.Key);
                }
            }
        }

        private static Object LoadNew(string path, Type type)
        {
            var name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                foreach (var extension in new[] { ".json", ".txt", ".bytes", "" })
                {
                    var file = Host.ResourcesRoot == null ? null : Path.Combine(Host.ResourcesRoot, path + extension);
                    if (file != null && File.Exists(file))
                    {
                        return new TextAsset { name = name, text = File.ReadAllText(file), bytes = File.ReadAllBytes(file) };
                    }
                }
                if (type == typeof(TextAsset))
                {
                    return null;
                }
            }
            var asset = Host.LoadAsset == null ? null : Host.Asset(() => Host.LoadAsset(path, type));
            if (!(asset is null))
            {
                return asset;
            }
            // A missing asset gives a blank placeholder in this stub, unlike Unity, which returns
            // null.
            if (type == typeof(Object) || type == typeof(GameObject))
            {
                return Host.Asset(() => new GameObject(name));
            }
            if (type == typeof(Texture))
            {
                type = typeof(Texture2D);
            }
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type))
            {
                return null;
            }
            asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }
    }

    /// <summary>Kept in the JSON file at Host.PrefsPath; Save writes it.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    var path = Host.PrefsPath;
                    values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        internal static void Reload() { values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void DeleteAll() { Values.Clear(); }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) { Values[key] = value; }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            int result;
            return Values.TryGetValue(key, out value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }

        public static void Save() { File.WriteAllText(Host.PrefsPath, JsonSerializer.Serialize(Values)); }
    }

    /// <summary>Advanced by Host.Frame: time and deltaTime scaled by timeScale, realtimeSinceStartup not.</summary>
    public static class Time
    {
        public static float deltaTime { get; private set; }

        public static float time { get; private set; }

        public static float realtimeSinceStartup { get; private set; }

        public static float timeScale { get; set; } = 1;

        internal static void Advance(float dt)
        {
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[log] " + message); }

        public static void LogWarning(object message) { Console.WriteLine("[warning] " + message); }

        public static void LogError(object message) { Console.WriteLine("[error] " + message); }
    }

    /// <summary>
    /// Only Escape is defined; Unity's KeyCode has a member for every key.
    /// </summary>
    public enum KeyCode { Escape = 27 }

    /// <summary>Fed by the host: Host.MousePosition, Host.MouseHeld (button 0) and Host.PressKey.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static bool wasHeld, down, up;

        internal static void Begin()
        {
            down = Host.MouseHeld && !wasHeld;
            up = !Host.MouseHeld && wasHeld;
        }

        internal static void End()
        {
            wasHeld = Host.MouseHeld;
            keys.Clear();
        }

        public static Vector3 mousePosition { get { return Host.MousePosition; } }

        /// <summary>
        /// Only the left button (0) is ever reported; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && Host.MouseHeld; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }

    /// <summary>Screen size in pixels.</summary>
    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 960 by 640, whereas Unity reports the real window.
        /// </summary>
        public static int width { get; } = 960;

        public static int height { get; } = 640;
    }

    public struct LayerMask
    {
        private static readonly List<string> names = new List<string> { "Default" };

        /// <summary>Each name gets its own layer number, the first time it is asked for.</summary>
        public static int NameToLayer(string layerName)
        {
            // An unknown name gets a new layer here, unlike Unity, which returns -1.
            if (!names.Contains(layerName))
            {
                names.Add(layerName);
            }
            return names.IndexOf(layerName);
        }
    }

    public static class Physics
    {
        /// <summary>Hits Host.PointerTarget when it is a live, active object.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            // The ray is ignored: the hit is Host.PointerTarget, wherever the ray points.
            var target = Host.PointerTarget;
            if (target == null || !target.gameObject.activeSelf)
            {
                return false;
            }
            hitInfo.transform = target;
            return true;
        }
    }

    /// <summary>No network here: every request ends at once with an error.</summary>
    public class WWW
    {
        public WWW(string url) { }

        public Texture2D texture { get { return new Texture2D(); } }

        public string error { get { return "no network"; } }

        /// <summary>Nothing was downloaded, so the texture stays as it is.</summary>
        public void LoadImageIntoTexture(Texture2D tex) { }

        public void Dispose() { }
    }

    public class TouchScreenKeyboard
    {
        public string text;
        public bool done;

        public static TouchScreenKeyboard Open(string text) { return Host.Keyboard = new TouchScreenKeyboard { text = text }; }
    }

    public class GUISkin : Object { }

    public static class GUI
    {
        public static GUISkin skin { get; set; }

        public static void Label(Rect position, string text, string style) { }

        /// <summary>
        /// Never reports a click, and neither this nor Label draws anything, unlike Unity.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    /// <summary>AddComponent adds the required component first when it is missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }
}
