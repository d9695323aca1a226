// Stand-in for the rest of the Unity engine that the scripts call: time, prefs, resources, scenes,
// logging, layers, physics bodies (they move by their velocity; no gravity or collisions), sound
// sources (no sound device), renderers (nothing is drawn; one in a camera's view is sent
// OnWillRenderObject) and the inspector's attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static int renderedFrameCount { get; private set; }
        internal static void Advance()
        {
            unscaledDeltaTime = Host.frameTime;
            deltaTime = Host.frameTime * timeScale;
            time += deltaTime;
            renderedFrameCount++;
        }
        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = unscaledDeltaTime = time = 0;
            renderedFrameCount = 0;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
        /// <summary>
        /// This never returns max, since NextDouble stays below 1, whereas Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are kept, and only in memory for the run. Unity also stores floats and strings
        /// and writes the prefs to disk.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static bool HasKey(string key) { return ints.ContainsKey(key); }
        public static void DeleteAll() { ints.Clear(); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        /// <summary>An asset the host registered, else a file under Resources/ beside the program as a TextAsset.</summary>
        public static Object Load(string path)
        {
            Object asset;
            if (Engine.assets.TryGetValue(path, out asset))
                return asset;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string file = Directory.Exists(Path.GetDirectoryName(full))
                ? Directory.GetFiles(Path.GetDirectoryName(full), Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(full), text = File.ReadAllText(file) };
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Here only public fields and settable public properties are filled. Unity fills private
        /// fields marked SerializeField and ignores properties.
        /// </summary>
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true }); }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.nextScene = name; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.log.Add("" + message);
            if (Host.print != null)
                Host.print("" + message);
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>No keyboard here: no key is ever released.</summary>
        public static bool GetKeyUp(KeyCode key) { return false; }
    }

    public static class LayerMask
    {
        public static string LayerToName(int layer) { string n; return Engine.layers.TryGetValue(layer, out n) ? n : ""; }
    }

    public class Canvas : Behaviour { }
    public class Renderer : Behaviour { }
    public class Collider : Component { }
    public class Collision
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool sleeping;
        Vector3 _velocity;
        public Vector3 velocity { get { return sleeping ? Vector3.zero : _velocity; } set { _velocity = value; sleeping = false; } }
        public void Sleep() { sleeping = true; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class AudioSource : Behaviour
    {
        public bool mute, loop, isPlaying;
        public float volume = 1;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
}
