// Stand-in for the engine's services the scripts call: Time, Input (fed by the host), Screen,
// Application, Debug (standard output), PlayerPrefs (a file under persistentDataPath) and
// Resources (the game's Resources folder beside the build, and the host's prefabs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Simulated seconds per frame; frames run as fast as they come.</summary>
        public const float frameStep = 0.02f;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        /// <summary>
        /// Every frame advances by a fixed 0.02 s scaled by timeScale rather than by measured wall
        /// time as in Unity; at timeScale 0.5 deltaTime is 0.01 and time gains 0.01 a frame.
        /// </summary>
        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = frameStep;
            deltaTime = frameStep * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = 0f;
            frameCount = 0;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>One finger (and the mouse mirroring it) and the keys, fed by the host one event a frame.</summary>
    public static class Input
    {
        static readonly Queue<(char kind, Vector2 position, KeyCode key)> events = new Queue<(char, Vector2, KeyCode)>();
        static bool held, began, ended;
        static Vector2 position;
        static TouchPhase phase;
        static KeyCode? keyDown;

        public static void Press(Vector2 screenPosition) => events.Enqueue(('p', screenPosition, 0));
        public static void Move(Vector2 screenPosition) => events.Enqueue(('m', screenPosition, 0));
        public static void Release() => events.Enqueue(('r', default, 0));
        public static void PressKey(KeyCode key) => events.Enqueue(('k', default, key));
        public static bool pending => events.Count > 0;

        internal static void Reset()
        {
            events.Clear();
            held = began = ended = false;
            keyDown = null;
        }

        internal static void BeginFrame()
        {
            if (ended) held = false;
            began = ended = false;
            keyDown = null;
            if (held) phase = TouchPhase.Stationary;
            if (events.Count == 0) return;
            var e = events.Dequeue();
            switch (e.kind)
            {
                case 'p':
                    held = began = true;
                    position = e.position;
                    phase = TouchPhase.Began;
                    break;
                case 'm':
                    position = e.position;
                    if (held) phase = TouchPhase.Moved;
                    break;
                case 'r':
                    if (held)
                    {
                        ended = true;
                        phase = TouchPhase.Ended;
                    }
                    break;
                case 'k':
                    keyDown = e.key;
                    break;
            }
        }

        public static int touchCount => held ? 1 : 0;

        /// <summary>
        /// Ignores index and returns a touch even when touchCount is 0, where Unity throws for an
        /// index at or past touchCount.
        /// </summary>
        public static Touch GetTouch(int index) => new Touch { fingerId = 0, position = position, phase = phase };

        public static Touch[] touches => held ? new[] { GetTouch(0) } : new Touch[0];

        public static Vector3 mousePosition => position;

        public static bool GetMouseButtonDown(int button) => button == 0 && began;

        public static bool GetMouseButtonUp(int button) => button == 0 && ended;

        public static bool GetMouseButton(int button) => button == 0 && held && !ended;

        public static bool GetKeyDown(KeyCode key) => keyDown == key;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 unless something sets them; Unity's Screen.width and height are
        /// read-only and report the real display.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class Application
    {
        /// <summary>Where saved data lives; the host sets it from its setting.</summary>
        public static string persistentDataPath { get; set; } = "save";

        /// <summary>False in the player; the level editor's tools set it.</summary>
        public static bool isEditor { get; set; }

        /// <summary>
        /// Only logs the address, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR " + message);
        public static void LogException(Exception e) => Console.WriteLine("EXCEPTION " + e);
    }

    /// <summary>Ints and strings kept in a file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
            }
        }

        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(file, values.Select(v => Uri.EscapeDataString(v.Key) + "\t" + Uri.EscapeDataString(v.Value)));
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;

        /// <summary>
        /// Each Set rewrites the whole file at once, where Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            values[key] = value.ToString();
            Save();
        }

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Save();
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    /// <summary>Files under the Resources folder beside the build (any extension), and the host's prefabs.</summary>
    public static class Resources
    {
        static string root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        public static Object Load(string path, Type type)
        {
            Object o = Load(path);
            return type.IsInstanceOfType(o) ? o : null;
        }

        public static Object Load(string path)
        {
            if (Engine.prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
            if (file == null) return null;
            string name = Path.GetFileName(path);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".xml":
                case ".txt":
                    return new TextAsset(File.ReadAllText(file)) { name = name };
                case ".png":
                    byte[] png = File.ReadAllBytes(file);
                    // Width and height stand big-endian at bytes 16 and 20; 100 pixels make a unit.
                    int w = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
                    int h = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
                    return Sprite.Blank(name, w / 100f, h / 100f);
                case ".wav":
                case ".ogg":
                    return new AudioClip { name = name };
                default:
                    return null;
            }
        }
    }
}
