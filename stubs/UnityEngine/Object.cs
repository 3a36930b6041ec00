// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// plain in-process objects, with the engine's lifecycle messages driven by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        string m_Name;
        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Returns the bare name; Unity's Object.ToString also adds the type in parentheses, as in
        /// "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return EngineHost.Clone(original, null, null, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return EngineHost.Clone(original, position, rotation, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return EngineHost.Clone(original, position, rotation, parent);
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return EngineHost.Clone(original, null, null, parent);
        }
        public static void Destroy(Object obj, float t = 0f) { EngineHost.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object target) { EngineHost.KeepOnLoad(target); }
        public static T FindObjectOfType<T>() where T : Object
        {
            return EngineHost.SceneObjects().OfType<T>()
                .FirstOrDefault(o => (o as GameObject ?? (o as Component)?.gameObject).activeInHierarchy);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_InScene;
        internal bool m_KeepOnLoad;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_InScene = inScene;
            transform = (Transform)AttachComponent(typeof(Transform));
            if (inScene) EngineHost.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            List<GameObject> affected = transform.Subtree().Select(t => t.gameObject).ToList();
            Dictionary<GameObject, bool> before = affected.ToDictionary(g => g, g => g.activeInHierarchy);
            m_ActiveSelf = value;
            foreach (GameObject go in affected)
            {
                bool now = go.activeInHierarchy;
                if (before[go] == now || !go.m_InScene) continue;
                if (now) go.Activate();
                else go.Deactivate();
            }
        }

        internal void Activate()
        {
            foreach (Component c in m_Components.ToList())
                if (c is Behaviour b && !c.m_Destroyed && activeInHierarchy) b.Wake();
        }

        internal void Deactivate()
        {
            foreach (Component c in m_Components.ToList())
            {
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                if (c is Behaviour b && b.m_Awake && b.enabled) b.Send("OnDisable");
            }
        }

        /// <summary>
        /// Any string is accepted, here and in the tag setter; Unity reports an error when the tag
        /// is not defined in its tag list.
        /// </summary>
        public bool CompareTag(string tagName) { return tag == tagName; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = AttachComponent(type);
            if (c is Behaviour b && m_InScene && activeInHierarchy) b.Wake();
            return c;
        }
        internal Component AttachComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return m_Components.Where(c => !c.m_Destroyed).OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return m_Components.FirstOrDefault(c => !c.m_Destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return transform.Subtree().Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.m_Components.Where(c => !c.m_Destroyed).OfType<T>()).ToArray();
        }
        public IEnumerable<Component> Components { get { return m_Components.Where(c => !c.m_Destroyed); } }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }
        public override string name { get { return m_GameObject == null ? base.name : m_GameObject.name; } set { if (m_GameObject == null) base.name = value; else m_GameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string tagName) { return gameObject.CompareTag(tagName); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        /// <summary>Calls the named method on every component of this object and its children.</summary>
        public void BroadcastMessage(string methodName)
        {
            // Inactive children, and the object itself when inactive, get the message too, and
            // nothing is reported when no script defines the method; Unity skips inactive objects
            // and by default logs an error when no receiver is found.
            foreach (Transform t in transform.Subtree().ToList())
                foreach (Component c in t.gameObject.Components.ToList())
                    if (c is Behaviour b) b.Send(methodName);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Awake;
        internal bool m_Started;
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!m_Awake || gameObject == null || !gameObject.m_InScene || !gameObject.activeInHierarchy) return;
                Send(value ? "OnEnable" : "OnDisable");
            }
        }

        internal void Wake()
        {
            if (!m_Awake)
            {
                m_Awake = true;
                Send("Awake");
            }
            if (m_Enabled && !m_Destroyed && gameObject.activeInHierarchy) Send("OnEnable");
        }

        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMessage(Type type, string method)
        {
            if (s_Methods.TryGetValue((type, method), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method);
                if (found != null) break;
            }
            s_Methods[(type, method)] = found;
            return found;
        }

        /// <summary>Delivers an engine message (Awake, Update, OnTriggerEnter, ...) if this script defines it.</summary>
        public bool Send(string method, params object[] args)
        {
            MethodInfo m = FindMessage(GetType(), method);
            if (m == null) return false;
            object[] call = m.GetParameters().Length == 0 ? null : args;
            object result;
            try { result = m.Invoke(this, call); }
            catch (TargetInvocationException e) { EngineHost.Report(e.InnerException); return true; }
            if (result is IEnumerator routine && this is MonoBehaviour mb) mb.StartCoroutine(routine);
            return true;
        }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal float m_WaitUntil;
        internal bool m_Done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The coroutine starts even when the object is inactive; Unity refuses to start one on
            // an inactive object and logs an error.
            Coroutine co = new Coroutine();
            co.m_Stack.Push(routine);
            m_Coroutines.Add(co);
            EngineHost.Advance(this, co);
            return co;
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine co in m_Coroutines) co.m_Done = true;
            m_Coroutines.Clear();
        }

        public static void print(object message) { Debug.Log(message); }
    }
}
