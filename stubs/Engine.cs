// Not part of Unity: the stand-in's own loop, doing the engine's part for example/ and the tests.
// It builds a scene from the builder registered under its name, runs frames (Start, Update,
// timers, LateUpdate) and loads the next scene at the end of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Timer { public MonoBehaviour owner; public float left; public Action action; }

        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string Scene { get; private set; }
        internal static string pending;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Timer> timers = new List<Timer>();
        static bool building;

        /// <summary>The open scene's objects, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => objects.ToList();
        public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.values.ToList();
        internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy);

        /// <summary>A clean start: no prefs, normal time and volume, no scene.</summary>
        public static void Reset()
        {
            PlayerPrefs.values.Clear();
            Time.timeScale = 1;
            AudioListener.volume = 1;
            Load(null);
        }

        /// <summary>Destroys every object of the open scene, then builds and wakes the named one.</summary>
        public static void Load(string name)
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            timers.Clear();
            pending = null;
            Scene = name;
            if (name == null) return;
            building = true;
            Scenes[name]();
            building = false;
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) Wake(g);
        }

        public static void Frame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            var all = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var m in all.Where(m => !m.started && Live(m)))
            {
                m.started = true;
                Call(m, "Start");
            }
            foreach (var m in all.Where(m => m.started && Live(m))) Call(m, "Update");
            foreach (var t in timers.ToList())
            {
                t.left -= Time.deltaTime;
                if (t.left > 1e-4f) continue;
                timers.Remove(t);
                if (t.owner is null || t.owner) t.action();
            }
            foreach (var m in all.Where(m => m.started && Live(m))) Call(m, "LateUpdate");
            Flush();
        }

        /// <summary>Loads the scene asked for since the last frame, if any.</summary>
        public static void Flush()
        {
            if (pending != null) Load(pending);
        }

        static bool Live(MonoBehaviour m) => m && m.enabled && m.gameObject.activeInHierarchy;

        /// <summary>Calls the method on each script of the object that has it, as a message.</summary>
        public static void Send(GameObject target, string method, object arg)
        {
            foreach (var m in target.components.OfType<MonoBehaviour>().ToList()) Call(m, method, arg);
        }

        internal static void Call(MonoBehaviour m, string method, params object[] args)
        {
            try
            {
                m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(m, args);
            }
            catch (TargetInvocationException e)
            {
                // As the engine does, a script's exception is logged and the frame goes on.
                Console.WriteLine($"exception in {m.GetType().Name}.{method}: {e.InnerException}");
            }
        }

        /// <summary>Awake for each script under the object, once, when it is first active.</summary>
        internal static void Wake(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (var m in g.components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
            {
                m.awoken = true;
                Call(m, "Awake");
            }
            foreach (var c in g.transform.children.ToList()) Wake(c.gameObject);
        }

        internal static void After(MonoBehaviour owner, float seconds, Action action) =>
            timers.Add(new Timer { owner = owner, left = seconds, action = action });

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) After(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Run(owner, routine));
        }

        internal static void Destroy(Object obj, float t)
        {
            if (t > 0) After(null, t, () => Destroy(obj, 0));
            else if (obj is GameObject g)
            {
                g.transform.SetParent(null);
                Kill(g);
            }
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (var c in g.transform.children) Kill(c.gameObject);
        }

        /// <summary>Instantiate: the object, its scripts' values and its children, in the open scene.</summary>
        internal static GameObject Copy(GameObject original)
        {
            var g = new GameObject(original.name + "(Clone)") { tag = original.tag };
            g.transform.position = original.transform.position;
            g.transform.rotation = original.transform.rotation;
            g.transform.localScale = original.transform.localScale;
            g.components.AddRange(original.components.Where(c => !(c is Transform)).Select(c => c.CopyTo(g)));
            foreach (var child in original.transform.children) Copy(child.gameObject).transform.SetParent(g.transform);
            g.SetActive(original.activeSelf);
            return g;
        }
    }
}
