// Stand-in for the Unity engine (UnityEngine.dll): the small types, services and assets that the
// game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public static class Debug
    {
        /// <summary>False, as in a release player that users run; only a test may set it.</summary>
        public static bool isDebugBuild { get; internal set; }

        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Time
    {
        public static int frameCount;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        static HashSet<int> buttonsDown = new HashSet<int>();

        /// <summary>The host or a test: the key goes up in the next frame.</summary>
        public static void SetKeyUp(KeyCode key) { keysUp.Add(key); }

        /// <summary>The host or a test: the mouse button goes down in the next frame.</summary>
        public static void SetMouseButtonDown(int button) { buttonsDown.Add(button); }

        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }

        internal static void Clear()
        {
            keysUp.Clear();
            buttonsDown.Clear();
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public class TextAsset : Object
    {
        public byte[] bytes;
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public static class Resources
    {
        /// <summary>A TextAsset from the build output's Resources/&lt;path&gt;.&lt;ext&gt;, or null.</summary>
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file) };
        }
    }

    public class Material
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color color) { colors[name] = color; }
        public Color GetColor(string name) { return colors[name]; }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class AudioClip : Object { }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = "device-" + Environment.MachineName;
    }

    /// <summary>Reads the address that it is given: file:// addresses and local paths. A failed
    /// read leaves no bytes and says why in error.</summary>
    public class WWW
    {
        public byte[] bytes = new byte[0];
        public string error;
        public bool isDone = true;

        public WWW(string url)
        {
            // The file is read here and isDone starts true, unlike Unity's WWW, which loads in the
            // background and is not done at first.
            try { bytes = File.ReadAllBytes(new Uri(url).LocalPath); }
            catch (Exception e) { error = e.Message; }
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public static class Social
    {
        /// <summary>Set by the platform's Activate.</summary>
        public static SocialPlatforms.ISocialPlatform Active;

        /// <summary>
        /// Active is null until set, so these calls throw before Activate, unlike Unity, whose
        /// Social.Active falls back to a default platform.
        /// </summary>
        public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
    }
}
