// Plain stand-in for the engine's player loop, the least that runs the scripts: a host builds a
// level with new GameObject and AddComponent, names the level builders, then steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 1 / 64f;
        public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> drawn = new List<string>();
        public static string loadedLevel;
        public static bool quit;
        internal static string pending, typed;
        internal static Vector2? click;
        internal static KeyCode? key;
        static readonly List<(IEnumerator routine, float wait)> routines = new List<(IEnumerator, float)>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static void Say(string line) => Console.WriteLine(line);

        /// <summary>
        /// Advances scaled time by one step, then runs the physics step, Start before a script's
        /// first Update, Update, the coroutines whose wait is over, and OnGUI with this frame's
        /// input; a level asked for loads at the end of the frame.
        /// </summary>
        public static void Frame(Vector2? click = null, string typed = "", KeyCode? key = null)
        {
            (Engine.click, Engine.typed, Engine.key) = (click, typed, key);
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var body in Active<Rigidbody>())
            {
                var v = body.velocity;
                float dv = Time.deltaTime / body.mass, keep = Math.Max(0, 1 - body.drag * Time.deltaTime);
                body.velocity = new Vector3((v.x + body.force.x * dv) * keep, (v.y + body.force.y * dv) * keep, (v.z + body.force.z * dv) * keep);
                body.force = Vector3.zero;
            }
            foreach (var script in Active<MonoBehaviour>())
            {
                if (started.Add(script))
                    Call(script, "Start");
                Call(script, "Update");
            }
            var due = routines.ToList();
            routines.Clear();
            foreach (var (routine, wait) in due)
                if (wait > Time.deltaTime)
                    routines.Add((routine, wait - Time.deltaTime));
                else
                    Run(routine);
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
            drawn.Clear();
            foreach (var script in Active<MonoBehaviour>())
                Call(script, "OnGUI");
            (Engine.click, Engine.typed, Engine.key) = (null, "", null);
            if (pending != null)
                Load();
        }

        /// <summary>
        /// Hands a contact to the touched object's scripts, by name as the engine does: OnTriggerEnter
        /// when other enters its trigger, else OnCollisionEnter. One that returns IEnumerator runs as a
        /// coroutine.
        /// </summary>
        public static void Contact(GameObject touched, GameObject other, bool trigger)
        {
            object arg = trigger ? new Collider { gameObject = other } : new Collision { gameObject = other };
            foreach (var script in touched.GetComponents<MonoBehaviour>())
                if (script.GetType().GetMethod(trigger ? "OnTriggerEnter" : "OnCollisionEnter")?.Invoke(script, new[] { arg }) is IEnumerator routine)
                    Run(routine);
        }

        /// <summary>
        /// Runs a coroutine to its next yield; a WaitForSeconds holds it for that many scaled seconds.
        /// </summary>
        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, (routine.Current as WaitForSeconds)?.seconds ?? 0));
        }

        internal static void Drew(string what, Rect r)
        {
            var (t, s) = (GUI.matrix.t, GUI.matrix.s);
            drawn.Add($"{what} at {r.x * s.x + t.x:0.#},{r.y * s.y + t.y:0.#} {r.width * s.x:0.#}x{r.height * s.y:0.#}");
        }

        static void Load()
        {
            Unload();
            (loadedLevel, pending) = (pending, null);
            Say("level " + loadedLevel + " loads");
            if (levels.TryGetValue(loadedLevel, out var build))
                build();
        }

        static void Unload()
        {
            objects.Clear();
            routines.Clear();
            started.Clear();
        }

        static List<T> Active<T>() => objects.Where(o => o.active).SelectMany(o => o.GetComponents<T>()).ToList();

        static void Call(MonoBehaviour script, string name) => script.GetType().GetMethod(name, Type.EmptyTypes)?.Invoke(script, null);

        /// <summary>
        /// Back to a fresh start for tests: time, input, levels loaded, and prefs kept in memory.
        /// </summary>
        public static void Reset()
        {
            (Time.time, Time.deltaTime, Time.timeScale, Screen.width, Screen.height) = (0, 0, 1, 1280, 800);
            (loadedLevel, pending, quit) = (null, null, false);
            Unload();
            PlayerPrefs.Use(null);
        }
    }
}
