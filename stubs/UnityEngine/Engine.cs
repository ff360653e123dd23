// Stand-in for Unity's engine: time, input, saved preferences, resources, the application,
// and the camera, sound, animation and render components, which keep their values and show nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode { None, Escape }

    public static class Time
    {
        public static float time { get { return (float)PlayerLoop.now; } }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static int touchCount;

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// Values live only in memory and are lost when the process ends, unlike Unity, which saves
        /// PlayerPrefs to disk.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            if (PlayerLoop.prefabs.TryGetValue(path, out Func<GameObject> build))
                return new Prefab { name = path, build = build };
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
            // Text assets come from a file named path.xml in a Resources folder next to the
            // program, unlike Unity, which loads them from the built game's assets.
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }

        public static void UnloadUnusedAssets() { }
    }

    public static class Application
    {
        public static void LoadLevel(int index) { PlayerLoop.pendingScene = PlayerLoop.sceneNames[index]; }
        public static void LoadLevel(string name) { PlayerLoop.pendingScene = name; }
        public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>
        /// Returns the point unchanged, unlike Unity, which projects it through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void Play() { }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string state;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material material = new Material();
    }
}
