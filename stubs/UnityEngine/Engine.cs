// Stand-in for the Unity engine (not rebuilt): the scene, the frame loop the start drives, scripts,
// coroutines and InvokeRepeating, level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The scene: the GameObjects made since it was loaded.
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        internal static float time;

        internal static List<T> All<T>() where T : Component =>
            objects.ToArray().SelectMany(o => o.components).OfType<T>().Where(c => c).ToList();

        public static void Frame()
        {
            Each(b => { if (!b.started) { b.started = true; b.Call("Start"); } });
            Each(b => b.Call("Update"));
            time += Time.deltaTime;
            Each(b => b.RunDue());
            Each(b => b.Call("LateUpdate"));
            foreach (var body in All<Rigidbody>()) body.transform.position += body.velocity * Time.deltaTime;
            GUI.drawn.Clear();
            Each(b => b.Call("OnGUI"));
            Input.fire1Down = false;
            foreach (var d in doomed.ToArray())
                if (d.at <= time) { doomed.Remove(d); d.obj.Kill(); }
            if (Application.next == null) return;
            foreach (var o in objects.ToArray()) o.Kill();
            doomed.Clear();
            Application.loadedLevelName = Application.next;
            Application.next = null;
            Application.scenes[Application.loadedLevelName]();
        }

        static void Each(Action<MonoBehaviour> step)
        {
            foreach (var b in All<MonoBehaviour>())
                if (b && b.enabled)
                    try { step(b); }
                    catch (Exception e) { Debug.Log(e is TargetInvocationException ? e.InnerException : e); }
        }
    }

    public static class Application
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string loadedLevelName;
        internal static string next;

        // At the end of the frame the scene is cleared and the start's builder of that name runs.
        public static void LoadLevel(string name) => next = name;
    }

    public static class Time
    {
        /// <summary>
        /// The frame time is fixed at a sixtieth of a second here, where Unity measures each
        /// frame's real duration.
        /// </summary>
        public static float deltaTime = 1 / 60f;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool started;
        readonly List<(IEnumerator routine, object wait, float at)> routines = new List<(IEnumerator, object, float)>();
        readonly List<(string method, float at, float rate)> invokes = new List<(string, float, float)>();

        public static void print(object message) => Debug.Log(message);

        // The scripts' own methods are found by name, public, private or virtual.
        internal void Call(string name)
        {
            var key = (GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(this, null);
        }

        /// <summary>
        /// This returns nothing here, whereas Unity's StartCoroutine returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            var wait = routine.Current;
            routines.Add((routine, wait, Engine.time + (wait is WaitForSeconds w ? w.seconds : Time.deltaTime)));
        }

        public void InvokeRepeating(string method, float delay, float rate) => invokes.Add((method, Engine.time + delay, rate));

        internal void RunDue()
        {
            foreach (var r in routines.ToArray())
            {
                if (r.at > Engine.time) continue;
                routines.Remove(r);
                (r.wait as WWW)?.Wait();
                StartCoroutine(r.routine);
            }
            for (int i = 0; i < invokes.Count; i++)
                if (invokes[i].at <= Engine.time)
                {
                    invokes[i] = (invokes[i].method, invokes[i].at + invokes[i].rate, invokes[i].rate);
                    Call(invokes[i].method);
                }
        }
    }
}
