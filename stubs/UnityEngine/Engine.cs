// A plain stand-in for the Unity engine, not the engine: the frame loop, time, input, scenes and
// saved preferences. The host (example/) builds the scenes, sets the input and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer { public MonoBehaviour owner; public float due; public string method; public IEnumerator routine; }

        internal static List<Timer> timers = new List<Timer>();
        internal static List<Object> doomed = new List<Object>();
        internal static string load, asyncLoad;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        public static Action<string> build;
        public static List<string> events = new List<string>(), drawn = new List<string>();
        public static bool quit;
        internal static bool constructing;

        internal static void Call(MonoBehaviour b, string method, object value = null)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m == null) return;
            var r = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
            if (r is IEnumerator e) b.StartCoroutine(e);
        }

        internal static void Resume(Timer t)
        {
            if (!t.routine.MoveNext()) return;
            t.due = Time.time + ((t.routine.Current as WaitForSeconds)?.seconds ?? 0);
            timers.Add(t);
        }

        internal static List<T> Live<T>() => GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToList();

        public static void Load(string name)
        {
            GameObject.scene.Clear();
            timers.Clear();
            doomed.Clear();
            touching.Clear();
            load = asyncLoad = null;
            Application.loadedLevelName = name;
            events.Add("load " + name);
            build(name);
        }

        static void Each(string method)
        {
            foreach (var b in Live<MonoBehaviour>())
                if (b && b.enabled && b.gameObject.activeSelf) { GUI.matrix = Matrix4x4.identity; Call(b, method); }
        }

        // One frame of 1/60 s.
        public static void Frame()
        {
            Time.deltaTime = Time.timeScale / 60;
            Time.time += Time.deltaTime;
            // This advances a fixed 1/60 per frame regardless of timeScale, whereas Unity's reads
            // the real clock.
            Time.realtimeSinceStartup += 1f / 60;
            foreach (var b in Live<MonoBehaviour>().Where(b => b.enabled && !b.started)) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs once per frame at the frame's step, whereas Unity runs it zero or
            // more times per frame on its own fixed timestep.
            Each("FixedUpdate");
            Triggers();
            Each("Update");
            foreach (var t in timers.Where(t => t.due <= Time.time).ToList())
            {
                timers.Remove(t);
                if (!t.owner) continue;
                if (t.routine == null) Call(t.owner, t.method); else Resume(t);
            }
            // As Unity's animators run on scaled time, none moves while time is frozen.
            if (Time.deltaTime > 0) foreach (var a in Live<Animator>()) a.Step();
            Each("LateUpdate");
            drawn.Clear();
            Each("OnGUI");
            foreach (var o in doomed) Object.DestroyImmediate(o);
            doomed.Clear();
            var next = load;
            load = asyncLoad;
            asyncLoad = null;
            if (next != null) Load(next);
            Input.pressed = Input.released = false;
            Input.keyUp = KeyCode.None;
        }

        // A trigger that overlaps a non-trigger collider: OnTriggerEnter to both objects, OnTriggerExit when they part.
        static void Triggers()
        {
            var all = Live<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in all.Where(c => c.isTrigger))
                foreach (var b in all.Where(c => !c.isTrigger && c.gameObject != a.gameObject && a.Overlaps(c))) now.Add((a, b));
            foreach (var (a, b) in now.Except(touching).ToList()) { a.gameObject.SendMessage("OnTriggerEnter", b); b.gameObject.SendMessage("OnTriggerEnter", a); }
            foreach (var (a, b) in touching.Except(now).Where(p => p.Item1 && p.Item2 && p.Item1.gameObject.activeSelf && p.Item2.gameObject.activeSelf))
            { a.gameObject.SendMessage("OnTriggerExit", b); b.gameObject.SendMessage("OnTriggerExit", a); }
            touching = now;
        }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time, realtimeSinceStartup;
    }

    // The host sets these for one frame: mouse position in pixels, y up from the bottom.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool pressed, released;
        public static KeyCode keyUp;
        /// <summary>
        /// The button argument is ignored, whereas Unity tells the left, right and middle buttons
        /// apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => pressed;
        public static bool GetMouseButtonUp(int button) => released;
        public static bool GetKeyUp(KeyCode key) => key == keyUp;
    }

    // As in Unity, a MonoBehaviour constructor may not read the screen; Awake or Start may.
    public static class Screen
    {
        static int Read(int size) => Engine.constructing ? throw new InvalidOperationException("Screen read from a MonoBehaviour constructor") : size;
        /// <summary>
        /// The size is fixed at 1280 by 800, whereas Unity reports the real window size.
        /// </summary>
        public static int width => Read(1280);
        public static int height => Read(800);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept in memory only and are lost on exit, whereas Unity saves them between
        /// runs.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public class AsyncOperation { }

    public static class Application
    {
        public static string loadedLevelName;
        public static void LoadLevel(string name) => Engine.load = name;
        public static AsyncOperation LoadLevelAsync(string name) { Engine.asyncLoad = name; return new AsyncOperation(); }
        public static void Quit() { Engine.quit = true; Engine.events.Add("quit"); }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.events.Add("log " + message);
        /// <summary>
        /// This draws nothing, whereas Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
