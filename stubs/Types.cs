// A stand-in for the Unity engine, not Unity: maths, time, input, PlayerPrefs in a plain text file, screen and
// quality settings, placeholder materials and sounds (a sound that plays prints a line) and animation events.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public float this[int i]
        {
            get => i == 0 ? x : i == 1 ? y : z;
            set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
        }

        public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        // max is excluded; a max below min gives a value in (max, min].
        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min > max ? rng.Next(max + 1, min + 1) : min;

        public static Quaternion rotation
        {
            get
            {
                float a = F(), b = F(), c = F(), d = F(), n = (float)System.Math.Sqrt(a * a + b * b + c * c + d * d);
                return new Quaternion { x = a / n, y = b / n, z = c / n, w = d / n };
            }
        }

        static float F() => (float)rng.NextDouble() * 2 - 1;
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Every frame lasts the same scaled step here, while Unity's deltaTime is the real time
        /// the last frame took.
        /// </summary>
        public static float deltaTime => Physics.step * timeScale;
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, LeftShift, RightControl, LeftControl,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
    }

    public class Event
    {
        public bool isKey;
        public KeyCode keyCode;
        public static Event current;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;

        /// <summary>
        /// Saves to one plain text file with a key, a type letter and the value on each line, where
        /// Unity keeps PlayerPrefs in a platform store such as the Windows registry.
        /// </summary>
        public static void Save() => File.WriteAllLines(file, values.Select(p =>
            p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + System.Convert.ToString(p.Value, CultureInfo.InvariantCulture)));

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (var p in File.ReadAllLines(path).Select(l => l.Split('\t', 3)))
                values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
        }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static Resolution[] resolutions { get; } =
        {
            new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 }, new Resolution { width = 2560, height = 1440 }
        };
        /// <summary>
        /// SetResolution changes this value here, while in Unity currentResolution is the monitor's
        /// resolution and a window's size shows in Screen.width and Screen.height.
        /// </summary>
        public static Resolution currentResolution { get; private set; } = resolutions[1];
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        public static string[] names { get; } = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : System.Attribute { }

    public class Material : Object
    {
        public Material(string name) => this.name = name;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
    }

    // The host gives each trigger its animation event: after how many seconds, which method of the GameObject.
    public class Animator : Behaviour
    {
        public Dictionary<string, (float seconds, string method)> events = new Dictionary<string, (float, string)>();

        public void SetTrigger(string name)
        {
            if (events.TryGetValue(name, out var e))
                Engine.After(e.seconds, gameObject, () => gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Send(b, e.method)));
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // The stand-in's speaker: playing and stopping print a line.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        public void Play() => System.Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound {0} (volume {1:0.00})", clip.name, volume));
        public void Stop() => System.Console.WriteLine("sound " + clip.name + " stops");
    }
}

namespace UnityEngine.Audio
{
    // Lets `using UnityEngine.Audio` compile; nothing here is called.
    public class AudioMixer : Object { }
}
