// Stand-in for the Unity engine (UnityEngine): time, input, screen, camera, logging, PlayerPrefs,
// Resources, audio state, renderers and the Android bridge. Nothing is drawn and no sound plays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static double now;
        public static float deltaTime { get; private set; }
        public static float time => (float)now;
        public static float timeScale = 1;
        internal static double timeAsDouble => now;

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            now += deltaTime;
        }

        internal static void Reset()
        {
            now = 0;
            deltaTime = 0;
            timeScale = 1;
        }
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Keys and touches are set by the host for one frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly List<Touch> touchList = new List<Touch>();

        public static bool touchPressureSupported;
        public static Touch[] touches => touchList.ToArray();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static void PressKey(KeyCode key) => down.Add(key);
        public static void AddTouch(Touch touch) => touchList.Add(touch);

        internal static void EndFrame()
        {
            down.Clear();
            touchList.Clear();
        }

        internal static void Reset() => EndFrame();
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 unless the host assigns them; in Unity these are read-only and
        /// report the real screen.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum TransparencySortMode { Default, Perspective, Orthographic, CustomAxis }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 18;
        public Color backgroundColor = Color.black;
        public TransparencySortMode transparencySortMode;

        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                // Only root objects are searched, and the camera's enabled flag is not checked;
                // Unity's Camera.main finds an enabled camera tagged MainCamera anywhere in the
                // hierarchy.
                foreach (GameObject go in Engine.roots)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && go.CompareTag("MainCamera") && go.activeInHierarchy) return c;
                }
                return null;
            }
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static bool isPlaying => true;

        public static void OpenURL(string url)
        {
            // Only logs the address; Unity opens it.
            Debug.Log("[Application] OpenURL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Output(message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture));
        /// <summary>
        /// Logged as a plain message here; Unity logs it as an error.
        /// </summary>
        public static void LogError(object message) => Log(message);
    }

    /// <summary>Kept in a file whose path the host sets (Path); written by Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string path = "PlayerPrefs.txt";

        public static string Path
        {
            get => path;
            set { path = value; values = null; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        public static void SetString(string key, string value) => Values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out string s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string s) ? s : defaultValue;

        public static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values) lines.Add(pair.Key + "\t" + pair.Value.Replace("\n", "\\n"));
            File.WriteAllLines(path, lines);
        }
    }

    /// <summary>Returns what the host registered under the path (Engine.RegisterResource).</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Engine.LoadResource(path) as T;
    }

    public class AudioClip : Object { }

    /// <summary>Keeps its play, pause and mute state; no sound.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        bool playing;

        public bool isPlaying => playing;
        public void Play() => playing = true;
        /// <summary>
        /// The delay is ignored and the source counts as playing at once; Unity starts the clip
        /// after the delay.
        /// </summary>
        public void PlayDelayed(float delay) => playing = true;
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        public void UnPause() => playing = true;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material() { }
        public Material(Material source) { floats = new Dictionary<string, float>(source.floats); }

        public float GetFloat(string property) => floats.TryGetValue(property, out float v) ? v : 0;
        public void SetFloat(string property, float value) => floats[property] = value;
    }

    public class Renderer : Behaviour
    {
        public int sortingOrder;
        Material shared;
        [NonSerialized] bool ownMaterial;

        /// <summary>The renderer's own copy, made on first use as in Unity.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    shared = shared == null ? new Material() : new Material(shared);
                    ownMaterial = true;
                }
                return shared;
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public sealed class TrailRenderer : Renderer
    {
        public float widthMultiplier = 1;
        public void Clear() { }
    }

    public sealed class ParticleSystem : Component
    {
        /// <summary>
        /// Nothing in this stub sets isPlaying back to false, while Unity's turns false once the
        /// system stops.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Clear() { }
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    /// <summary>The Android bridge: records and prints what it was asked.</summary>
    public class AndroidJavaObject
    {
        public static readonly List<string> Calls = new List<string>();
        readonly string name;

        public AndroidJavaObject(string name) { this.name = name; }

        public T GetStatic<T>(string field) where T : class
        {
            return new AndroidJavaObject(name + "." + field) as T;
        }

        public T Call<T>(string method, params object[] args)
        {
            // Nothing reaches Java: the call is only recorded and the type's default value
            // returned, where Unity invokes the Java method and returns its result.
            string call = name + "." + method + "(" + string.Join(", ", args) + ")";
            Calls.Add(call);
            Debug.Log("[Android] " + call);
            return default;
        }
    }

    public sealed class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
