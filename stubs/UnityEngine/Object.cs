// Stand-in for Unity's object model: Object, Component, Behaviour, MonoBehaviour and GameObject.
// Objects live in the scene that Host keeps; Destroy takes effect at the end of the frame, and an
// Object tests false once destroyed, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string mName = string.Empty;

        public virtual string name { get { return mName; } set { mName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Host.QueueDestroy(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keptOnLoad = true;
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.ActiveObjects().SelectMany(g => g.components).OfType<T>().FirstOrDefault(c => c);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (gameObject != null && gameObject.activeInHierarchy && awoken && !destroyed)
                {
                    Host.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        internal bool Running { get { return !destroyed && mEnabled && gameObject.activeInHierarchy; } }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal bool done;
        internal int resumeFrame;
        internal float resumeTime;
        internal object waitOn;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        bool mActive = true;

        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is accepted here, through this field or Component.tag, whereas Unity throws
        /// when the tag is not defined in its tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.Register(this);
        }

        public bool activeSelf { get { return mActive; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && c is Behaviour b) Host.Awaken(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T t) return t;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public void SetActive(bool value)
        {
            if (mActive == value) return;
            List<GameObject> before = transform.Subtree().Select(t => t.gameObject).Where(g => g.activeInHierarchy).ToList();
            mActive = value;
            List<GameObject> changed = value ? transform.Subtree().Select(t => t.gameObject).Where(g => g.activeInHierarchy).ToList() : before;
            foreach (Behaviour b in changed.SelectMany(g => g.components).OfType<Behaviour>().ToList())
            {
                if (value) Host.Awaken(b);
                else if (b.awoken && b.enabled) Host.Send(b, "OnDisable");
            }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in Host.ActiveObjects().Where(g => g.transform.parent == null && g.name == parts[0]))
                {
                    Transform t = parts.Length > 1 ? root.transform.FindChild(parts[1]) : root.transform;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Host.ActiveObjects().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that no object carries gives null here, even if the tag was never defined,
            // whereas Unity throws for an undefined tag.
            return Host.ActiveObjects().FirstOrDefault(g => g.tag == tag);
        }
    }
}
