// Plain stand-in for the game engine's scripting API (UnityEngine), which no registry serves and
// which cannot run here: only the members that the scripts in src/ call. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => $"({x:0.####}, {y:0.####})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    /// <summary>
    /// Keeps the translation and scale of a TRS; the scripts rotate nothing.
    /// </summary>
    public struct Matrix4x4
    {
        internal Vector3 t, s;
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { t = pos, s = s };
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// Writable here so tests and the host's screen command can set the size; in Unity
        /// Screen.width and height can only be read.
        /// </summary>
        public static int width = 1280, height = 800;
    }

    /// <summary>
    /// Keys live in memory, or in a plain file once Use names one, as the device keeps them.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> keys = new Dictionary<string, object>();
        static string file;

        public static void Use(string path)
        {
            keys.Clear();
            file = path;
            if (path != null && File.Exists(path))
                foreach (var line in File.ReadAllLines(path).Select(l => l.Split('\t', 3)))
                    keys[line[0]] = line[1] == "int" ? int.Parse(line[2]) : line[2];
        }

        public static int GetInt(string key, int defaultValue = 0) => keys.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => keys.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        static void Set(string key, object value)
        {
            keys[key] = value;
            // Writes the whole file on every set; Unity keeps prefs in memory and writes them to
            // disk on quit or on PlayerPrefs.Save.
            if (file != null)
                File.WriteAllLines(file, keys.Select(k => k.Key + (k.Value is int ? "\tint\t" : "\tstring\t") + k.Value));
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.key == key;
    }

    public class Texture { public string name; public int width, height; }
    public class AudioClip { public string name; }
    public class GUIStyle { public string name; }

    /// <summary>
    /// Records what each frame draws, in screen pixels; a Button is true in the frame whose click,
    /// mapped back through matrix, falls in its Rect.
    /// </summary>
    public static class GUI
    {
        public static Matrix4x4 matrix;

        public static void DrawTexture(Rect r, Texture t) => Engine.Drew("texture " + t.name, r);
        /// <summary>
        /// Unlike Unity, the style has no effect here: nothing is rendered, and only the text and
        /// rect are recorded.
        /// </summary>
        public static void Label(Rect r, string text, GUIStyle style) => Engine.Drew("label \"" + text + "\"", r);

        public static bool Button(Rect r, string text, GUIStyle style)
        {
            // The button's text is ignored and the entry names the style, so tests find buttons by
            // style name.
            Engine.Drew("button " + style.name, r);
            return Engine.click is Vector2 c && r.Contains(new Vector2((c.x - matrix.t.x) / matrix.s.x, (c.y - matrix.t.y) / matrix.s.y));
        }

        public static string TextField(Rect r, string text, GUIStyle style)
        {
            // Appends all text typed this frame to the end; Unity's field edits at the cursor and
            // handles keys such as backspace.
            text += Engine.typed;
            Engine.Drew("field \"" + text + "\"", r);
            return text;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Say(message.ToString());
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.pending = name;

        public static void Quit()
        {
            Engine.Say("the application quits");
            Engine.quit = true;
        }
    }

    public enum AndroidActivityIndicatorStyle { Large }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Engine.Say("device: activity indicator style " + style);
        public static void StartActivityIndicator() => Engine.Say("device: activity indicator starts");
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class GameObject
    {
        public string name;
        internal bool active = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.objects.Find(o => o.active && o.name == name);
        public void SetActive(bool value) => active = value;
        public bool activeSelf => active;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
        internal IEnumerable<T> GetComponents<T>() => components.OfType<T>();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class AudioSource : Component
    {
        public bool loop, isPlaying;
        public AudioClip clip;

        public void Play()
        {
            isPlaying = true;
            Engine.Say("audio: plays " + clip.name + (loop ? ", looped" : ""));
        }

        public void Stop()
        {
            isPlaying = false;
            Engine.Say("audio: stops");
        }

        public void PlayOneShot(AudioClip clip) => Engine.Say("audio: one shot of " + clip.name);
    }

    /// <summary>
    /// Forces from AddForce wait for the next physics step in Engine.Frame.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1, drag;
        internal Vector3 force;

        public void AddForce(float x, float y, float z) => force = new Vector3(force.x + x, force.y + y, force.z + z);
    }

    public class Material
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
        public void SetTextureScale(string name, Vector2 scale) => scales[name] = scale;
        public Vector2 GetTextureOffset(string name) => offsets.GetValueOrDefault(name);
        public Vector2 GetTextureScale(string name) => scales.GetValueOrDefault(name, new Vector2(1, 1));
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MonoBehaviour : Component
    {
        public AudioSource audio => gameObject.GetComponent<AudioSource>();
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Renderer renderer => gameObject.GetComponent<Renderer>();

        public static void print(object message) => Engine.Say(message.ToString());
        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
    }
}
