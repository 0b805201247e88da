// Stand-in for Unity's player loop: the scene's objects, messages found by name (private ones
// too), the frame (Start, Update, LateUpdate, triggers, Invoke, coroutines, Destroy) and level
// loading. The example and the tests drive it; BuildScene is the host's part that builds a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float time;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingLevel;

        /// <summary>Builds the named scene's objects, as Unity loads a scene.</summary>
        public static Action<string> BuildScene;

        internal static void Register(GameObject go) { objects.Add(go); }

        public static IEnumerable<GameObject> Roots { get { return objects.Where(g => !g.destroyed && g.transform.parent == null).ToList(); } }

        internal static IEnumerable<GameObject> ActiveObjects() { return objects.Where(g => g.activeInHierarchy).ToList(); }

        static IEnumerable<Behaviour> Behaviours() { return ActiveObjects().SelectMany(g => g.components).OfType<Behaviour>().ToList(); }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            }
            methods[(type, name)] = m;
            return m;
        }

        /// <summary>Calls the named message on a component if its class has it.</summary>
        public static object Send(Component target, string message, params object[] args)
        {
            MethodInfo m = Method(target.GetType(), message);
            if (m == null) return null;
            object[] call = m.GetParameters().Length == 0 ? new object[0] : args;
            try
            {
                return m.Invoke(target, call);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        internal static void Awaken(Behaviour b)
        {
            if (b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add(new Invocation { target = target, method = method, time = Time.time + delay });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Runs the coroutine until it waits; returns false while it waits.</summary>
        static void Step(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; break; }
                IEnumerator top = c.stack.Peek();
                if (!top.MoveNext())
                {
                    c.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitOn = y;
                c.resumeFrame = Time.frameCount + 1;
                c.resumeTime = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
                return;
            }
            c.done = true;
        }

        static bool Ready(Coroutine c)
        {
            if (c.waitOn is WaitForSeconds) return Time.time >= c.resumeTime;
            if (c.waitOn is WWW www) return www.isDone;
            if (c.waitOn is Coroutine other) return other.done;
            return Time.frameCount >= c.resumeFrame;
        }

        /// <summary>Runs one frame of dt seconds of unscaled time.</summary>
        public static void Frame(float dt = 1f / 30f)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;

            List<Behaviour> running = Behaviours().ToList();
            foreach (Behaviour b in running)
            {
                if (!b.started && b.Running)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (Behaviour b in running) if (b.started && b.Running) Send(b, "Update");
            foreach (Behaviour b in running) if (b.started && b.Running) Send(b, "LateUpdate");

            // Trigger enters go out here, after every LateUpdate, where Unity sends them in its
            // physics step ahead of Update.
            Triggers();

            foreach (Invocation i in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
            {
                invokes.Remove(i);
                if (i.target) Send(i.target, i.method);
            }
            // Coroutines resume here, after LateUpdate, triggers and invokes; Unity resumes yield
            // null and WaitForSeconds after Update and before LateUpdate.
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && Ready(c)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);

            DestroyPending();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadLevel(level);
            }
        }

        /// <summary>Runs frames of 1/30 s until the given seconds have passed.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += 1f / 30f) Frame();
        }

        /// <summary>
        /// Any two enabled, overlapping colliders raise OnTriggerEnter on both objects, with no
        /// isTrigger or Rigidbody needed as Unity requires, and OnTriggerStay and OnTriggerExit are
        /// never sent.
        /// </summary>
        static void Triggers()
        {
            List<Collider> colliders = ActiveObjects().SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (overlaps.Contains((a, b))) continue;
                    foreach (Behaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) if (m.Running) Send(m, "OnTriggerEnter", b);
                    foreach (Behaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) if (m.Running) Send(m, "OnTriggerEnter", a);
                }
            }
            overlaps.Clear();
            overlaps.UnionWith(now);
        }

        static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (obj.destroyed) continue;
                if (obj is GameObject go)
                {
                    foreach (Transform t in go.transform.Subtree().Reverse().ToList()) DestroyNow(t.gameObject);
                    go.transform.parent = null;
                }
                else if (obj is Component c)
                {
                    DestroyComponent(c);
                    c.gameObject.components.Remove(c);
                }
            }
        }

        static void DestroyNow(GameObject go)
        {
            foreach (Component c in go.components.ToList()) DestroyComponent(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && b.awoken)
            {
                if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
                Send(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static void RequestLevel(string name) { pendingLevel = name; }

        /// <summary>Destroys the scene, keeping what DontDestroyOnLoad marked, and builds the named one.</summary>
        public static void LoadLevel(string name)
        {
            foreach (GameObject go in Roots.Where(g => !g.keptOnLoad)) QueueDestroy(go);
            DestroyPending();
            invokes.RemoveAll(i => !i.target);
            Application.loadedLevelName = name;
            if (BuildScene != null) BuildScene(name);
        }

        /// <summary>Destroys everything, persistent objects too, and restarts time: a new run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Roots) QueueDestroy(go);
            DestroyPending();
            invokes.Clear();
            coroutines.Clear();
            overlaps.Clear();
            pendingLevel = null;
            Time.time = 0f;
            Time.timeScale = 1f;
            Time.frameCount = 0;
        }
    }
}
