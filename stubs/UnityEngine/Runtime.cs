// Stand-in for the Unity engine: time, input, screen, application, saved preferences,
// resources, rendering components (nothing is drawn), animation, GUI buttons and logging.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { None, Escape, Space, Return }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool multiTouchEnabled;
        /// <summary>Set by the host: the mouse, and the touches of the coming frame.</summary>
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int i) { return touches[i]; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        internal static void BeginFrame(IEnumerable<KeyCode> keys) { down.UnionWith(keys); }
        internal static void EndFrame() { down.Clear(); }
    }

    public static class Screen
    {
        /// <summary>
        /// Plain fields with fixed starting values here; in Unity width, height and dpi are read
        /// from the device's screen.
        /// </summary>
        public static int width = 1280, height = 720, sleepTimeout;
        public static float dpi = 320;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Always true in this stub; in Unity the answer depends on the graphics hardware.
        /// </summary>
        public static bool supportsShadows { get { return true; } }
    }

    public enum RuntimePlatform { Android }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone;
        public float progress;
    }

    public static class Application
    {
        public static int targetFrameRate, loadedLevel;
        public static string loadedLevelName;
        /// <summary>
        /// Always Android here, whatever machine runs the code; in Unity this names the platform
        /// the player is running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadLevel(string name) { EngineHost.pendingLevel = name; }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return EngineHost.pendingOperation = new AsyncOperation { progress = 0.9f };
        }

        /// <summary>
        /// Unlike Unity, which closes the player, this writes the prefs file and only sets
        /// EngineHost.QuitRequested.
        /// </summary>
        public static void Quit() { PlayerPrefs.Save(); EngineHost.QuitRequested = true; }
    }

    /// <summary>Kept in a plain file, one "key kind value" a line, at PlayerPrefs.path.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string loadedFrom;

        /// <summary>The file; PLAYERPREFS in the environment, else PlayerPrefs.txt in the working folder.</summary>
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";

        private static Dictionary<string, object> Values
        {
            get
            {
                // Unlike Unity's single store, values are reloaded from the file whenever path has
                // changed since the last load, so unsaved values of the old path are dropped.
                if (values != null && loadedFrom == path) return values;
                values = new Dictionary<string, object>();
                loadedFrom = path;
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length == 3) values[p[0]] = p[1] == "int" ? int.Parse(p[2]) : (object)p[2].Replace("\\n", "\n");
                    }
                return values;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int fallback) { return Values.TryGetValue(key, out object v) && v is int i ? i : fallback; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string fallback) { return Values.TryGetValue(key, out object v) && v is string s ? s : fallback; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in Values)
                lines.Add(kv.Key + "\t" + (kv.Value is int ? "int" : "string") + "\t" + kv.Value.ToString().Replace("\n", "\\n"));
            File.WriteAllLines(path, lines);
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Material() { name = "Material"; }
        public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; mainTextureScale = source.mainTextureScale; }
    }

    /// <summary>Reads the Resources folder: a .png is a Texture2D, a .mat a Material whose file holds "r g b a".</summary>
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(EngineHost.ResourcesPath, path);
            string name = Path.GetFileName(path);
            // Only .png and .mat files are found here, and each call builds a new object; Unity
            // loads any asset type kept in Resources.
            if (File.Exists(file + ".png") && type.IsAssignableFrom(typeof(Texture2D))) return new Texture2D { name = name };
            if (File.Exists(file + ".mat") && type.IsAssignableFrom(typeof(Material)))
            {
                float[] c = Array.ConvertAll(File.ReadAllText(file + ".mat").Split(' ', StringSplitOptions.RemoveEmptyEntries), s => float.Parse(s, CultureInfo.InvariantCulture));
                return new Material { name = name, color = new Color(c[0], c[1], c[2], c[3]) };
            }
            return null;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        internal bool instanced;

        /// <summary>The object's own copy of its material.</summary>
        public Material material
        {
            get
            {
                if (!instanced) { sharedMaterial = new Material(sharedMaterial); instanced = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Plays nothing; Unity's AudioSource.Play starts the source's clip.
        /// </summary>
        public void Play() { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Projector : Behaviour
    {
        public float orthographicSize = 0.15f;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1, length;
    }

    public enum AnimationPlayMode { Stop, Queue, Mix }

    /// <summary>Named clips; "playing" is the clip last started, for the host to read.</summary>
    public class Animation : Behaviour
    {
        private readonly List<AnimationState> states = new List<AnimationState>();
        public string playing;
        public readonly List<string> queued = new List<string>();

        public void AddClip(AnimationClip clip, string name) { states.Add(new AnimationState { name = name, length = clip.length }); }

        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = this[name];
            return s == null ? null : new AnimationClip { name = name, length = s.length };
        }

        /// <summary>
        /// Only records the name and clears the queue; no time passes on the clip, unlike Unity,
        /// where the animation then runs and ends.
        /// </summary>
        public bool Play(string name) { if (this[name] == null) return false; playing = name; queued.Clear(); return true; }

        public bool Play(AnimationPlayMode mode) { return states.Count > 0 && Play(states[0].name); }

        /// <summary>
        /// Switches at once and ignores fadeLength, where Unity blends from the current clip over
        /// that time.
        /// </summary>
        public void CrossFade(string name, float fadeLength) { Play(name); }

        public void PlayQueued(string name) { queued.Add(name); }

        public void Stop() { playing = null; queued.Clear(); }
    }

    public static class GUI
    {
        /// <summary>True in the OnGUI after the host clicked this label.</summary>
        public static bool Button(Rect position, string text) { return EngineHost.guiClicked == text; }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
    }

    public class AndroidJavaClass
    {
        private readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public void CallStatic(string method, params object[] args)
        {
            // Only prints the call; Unity's AndroidJavaClass invokes the named static Java method.
            Console.WriteLine("Android " + className + "." + method + "(" + string.Join(", ", args) + ")");
        }
    }
}
