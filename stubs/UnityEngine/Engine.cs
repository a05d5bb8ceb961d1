// Stand-in for the Unity engine's player loop, so that the game's scripts run outside the engine.
// Its public members are for the host, not part of Unity's API: run a frame, register scene
// builders, press keys, set the save folder, list the root and active objects and reset everything.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Call
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float repeat;
        }

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Call> calls = new List<Call>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static bool building, inFrame;
        static string pendingScene;
        static KeyCode? pressed;
        static double time;

        public static void RegisterScene(string name, Action build) => builders[name] = build;

        public static void PressKey(KeyCode key) => pressed = key;

        public static string SaveFolder
        {
            set => Application.persistentDataPath = value;
        }

        public static GameObject[] Roots => roots.ToArray();

        // Destroys every object, kept ones too, and forgets scenes, timers and keys.
        public static void Reset()
        {
            foreach (var go in Roots) Kill(go);
            builders.Clear();
            calls.Clear();
            pendingScene = null;
            pressed = null;
            time = 0;
        }

        // One frame of Time.deltaTime: Start, FixedUpdate, Update, animators, then due invokes;
        // a scene asked for during the frame loads at its end.
        public static void Frame()
        {
            inFrame = true;
            Input.down = pressed;
            pressed = null;
            var live = ActiveObjects().SelectMany(go => go.components).ToArray();
            var scripts = live.OfType<MonoBehaviour>().ToArray();
            foreach (var b in scripts)
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (var message in new[] { "FixedUpdate", "Update" })
                foreach (var b in scripts)
                    if (Runs(b) && b.started) Send(b, message);
            foreach (var a in live.OfType<Animator>())
                if (a && a.enabled && a.gameObject.activeInHierarchy) a.Advance();
            time += Time.deltaTime;
            for (var c = NextDue(); c != null; c = NextDue())
            {
                if (c.repeat > 0) c.due += c.repeat; else calls.Remove(c);
                if (c.target) Send(c.target, c.method); else calls.Remove(c);
            }
            Input.down = null;
            inFrame = false;
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static Call NextDue() => calls.Where(c => c.due <= time).OrderBy(c => c.due).FirstOrDefault();

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat) =>
            calls.Add(new Call { target = target, method = method, due = time + delay, repeat = repeat });

        internal static void CancelInvokes(MonoBehaviour target) => calls.RemoveAll(c => c.target == target);

        internal static void LoadScene(string name)
        {
            if (inFrame)
            {
                pendingScene = name;
                return;
            }
            if (!builders.TryGetValue(name, out var build))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded: no such scene");
                return;
            }
            foreach (var go in Roots) if (!go.kept) Kill(go);
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (var go in Roots) Wake(go);
        }

        // Active objects, breadth first, so that roots come before their children.
        public static IEnumerable<GameObject> ActiveObjects()
        {
            var queue = new Queue<GameObject>(roots.Where(go => go.activeSelf));
            while (queue.Count > 0)
            {
                var go = queue.Dequeue();
                yield return go;
                foreach (var t in go.transform.children.ToArray())
                    if (t.gameObject.activeSelf) queue.Enqueue(t.gameObject);
            }
        }

        // Awake, once, for each behaviour of an object and its children that are now active.
        internal static void Wake(GameObject go)
        {
            if (building || !go || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                if (b && !b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            foreach (var t in go.transform.children.ToArray()) Wake(t.gameObject);
        }

        internal static void Kill(GameObject go)
        {
            if (!go) return;
            foreach (var t in go.transform.children.ToArray()) Kill(t.gameObject);
            foreach (var b in go.components.OfType<MonoBehaviour>())
                if (b.awoken) Send(b, "OnDestroy");
            go.destroyed = true;
            go.transform.parent = null;
            roots.Remove(go);
        }

        // Calls a message method, public or private, as Unity does; an exception is logged, as in
        // Unity's console, and the frame goes on.
        internal static void Send(MonoBehaviour b, string method, params object[] args)
        {
            var key = (b.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length != args.Length) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Console.WriteLine("Exception in " + b.GetType().Name + "." + method + ": " + e.InnerException); }
        }
    }

    public partial class Animator
    {
        // What the controller asset would say: the current state's full name, from the parameters.
        public Func<Func<string, int>, string> stateRule;
    }

    public partial class Collision2D
    {
        public Collision2D(GameObject other) => gameObject = other;
    }
}
