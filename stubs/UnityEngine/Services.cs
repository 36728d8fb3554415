// Stand-in for the Unity engine (not Unity's code): time, saved preferences, resources, logging,
// level loading, input, screen and a flat physics ground.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float fixedDeltaTime = Host.FrameTime;
        public static float timeScale = 1;
        public static int frameCount;
    }

    // Kept in a file in the working folder, so that what the game saves survives a restart.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = File.Exists(FileName)
                        ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) && int.TryParse(Prefs[key], out var v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? Prefs[key] : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        public static void Save()
        {
            File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "\t" + p.Value));
        }

        /// <summary>
        /// Every change is written to the file at once; Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        static void Set(string key, string value)
        {
            Prefs[key] = value;
            Save();
        }
    }

    // Reads the game's Resources folder beside the assembly. Each file stands for one blank asset:
    // a .prefab an empty GameObject, a .mat a Material, an image a Texture2D.
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            var dir = Path.GetDirectoryName(Path.Combine(root, path));
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : LoadFile(file);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(root, path);
            if (!Directory.Exists(dir))
            {
                return new T[0];
            }
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(LoadFile).OfType<T>().ToArray();
        }

        static Object LoadFile(string file)
        {
            if (!loaded.TryGetValue(file, out var asset))
            {
                var name = Path.GetFileNameWithoutExtension(file);
                switch (Path.GetExtension(file))
                {
                    case ".prefab":
                        asset = new GameObject(name, true);
                        break;
                    case ".mat":
                        asset = new Material { name = name };
                        break;
                    default:
                        asset = new Texture2D { name = name };
                        break;
                }
                loaded[file] = asset;
            }
            return asset;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        // The scene is replaced after the current frame.
        public static void LoadLevel(string name)
        {
            Host.Request(name);
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // Set by the host for one frame.
    public static class Input
    {
        internal static bool tapped;

        public static Touch[] touches { get; internal set; } = new Touch[0];

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 ever reports a press here, taken from a tap; Unity also reports
            // buttons 1 and 2.
            return button == 0 && tapped;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080 here; Unity reports the real window or screen size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
    }

    // A plain stand-in for the physics engine: the only thing to hit is a flat ground plane at y = 0.
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            var d = direction.normalized;
            if (origin.y < 0 || d.y >= 0)
            {
                return false;
            }
            hitInfo.distance = origin.y / -d.y;
            hitInfo.point = origin + d * hitInfo.distance;
            return true;
        }
    }
}
