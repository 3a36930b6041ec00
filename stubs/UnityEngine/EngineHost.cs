// Stand-in for the Unity player loop: the host that the example and the tests call to build scenes,
// step frames, load scenes, and signal quit and pause. No rendering, no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<(Object obj, float at)> s_PendingDestroy = new List<(Object, float)>();
        static readonly Dictionary<string, Action> s_SceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<int, string> s_SceneNames = new Dictionary<int, string>();
        static string s_PendingScene;
        static float s_FixedAccumulator;

        /// <summary>Everything Debug.Log and print wrote, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Exceptions thrown by engine messages and coroutines: logged and passed over, as the engine does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }
        public static string ActiveScene { get; private set; }
        public static bool QuitRequested { get; internal set; }

        internal static void Register(GameObject go) { s_Objects.Add(go); }
        internal static IEnumerable<Object> SceneObjects()
        {
            foreach (GameObject go in s_Objects.ToList())
            {
                if (go.m_Destroyed) continue;
                yield return go;
                foreach (Component c in go.Components) yield return c;
            }
        }

        /// <summary>Builds an object holding a component whose inspector fields are set before the
        /// engine wakes it, as a scene or prefab would have them.</summary>
        public static T Spawn<T>(string name, Action<T> inspector = null, Transform parent = null) where T : Component
        {
            GameObject go = new GameObject(name);
            go.m_ActiveSelf = false;
            if (parent != null) go.transform.parent = parent;
            T component = go.AddComponent<T>();
            inspector?.Invoke(component);
            go.SetActive(true);
            return component;
        }

        /// <summary>Registers the builder that creates a scene's objects, under its name and build index.</summary>
        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            s_SceneBuilders[name] = build;
            s_SceneNames[buildIndex] = name;
        }

        internal static void RequestScene(string name) { s_PendingScene = name; }
        /// <summary>
        /// A build index with no registered scene throws KeyNotFoundException here at the call;
        /// Unity logs an error and loads nothing.
        /// </summary>
        internal static void RequestScene(int buildIndex) { s_PendingScene = s_SceneNames[buildIndex]; }

        /// <summary>Loads a registered scene now: every object not kept with DontDestroyOnLoad goes, then the builder runs.</summary>
        public static void LoadScene(string name)
        {
            s_PendingScene = null;
            foreach (GameObject go in s_Objects.Where(g => g.transform.parent == null && !g.m_KeepOnLoad).ToList())
                DestroyNow(go);
            ActiveScene = name;
            // Even when no builder is registered, every object not kept is already destroyed and
            // ActiveScene already names the scene, and the notice goes through Debug.Log; Unity
            // logs it as an error and keeps the current scene.
            if (s_SceneBuilders.TryGetValue(name, out Action build)) build();
            else Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        /// <summary>Destroys every object and forgets scenes and time: a fresh process for the next test.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            s_Objects.Clear();
            s_PendingDestroy.Clear();
            s_SceneBuilders.Clear();
            s_SceneNames.Clear();
            s_PendingScene = null;
            ActiveScene = null;
            QuitRequested = false;
            Log.Clear();
            Errors.Clear();
            Time.Reset();
            Input.Reset();
            Application.Reset();
            Microphone.Reset();
            TouchScreenKeyboard.Reset();
            Analytics.Analytics.Sent.Clear();
            PlayerPrefs.Reload();
        }

        /// <summary>One frame: Start, FixedUpdate, Update, coroutines, LateUpdate, then destruction and scene loading.</summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.Advance(deltaTime);
            foreach (Behaviour b in Live())
                if (!b.m_Started) { b.m_Started = true; b.Send("Start"); }

            s_FixedAccumulator += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            while (s_FixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (Behaviour b in Live().Where(b => b.m_Started)) b.Send("FixedUpdate");
            }
            Time.deltaTime = frameDelta;

            foreach (Behaviour b in Live().Where(b => b.m_Started)) b.Send("Update");
            foreach (MonoBehaviour mb in Live(true).OfType<MonoBehaviour>())
                foreach (Coroutine co in mb.m_Coroutines.ToList())
                    if (!co.m_Done && Time.time >= co.m_WaitUntil) Advance(mb, co);
            foreach (Behaviour b in Live().Where(b => b.m_Started)) b.Send("LateUpdate");
            // OnGUI runs once per frame here; Unity calls it at least twice per frame, for layout
            // and repaint, and again for each input event.
            foreach (Behaviour b in Live().Where(b => b.m_Started)) b.Send("OnGUI");

            foreach ((Object obj, float at) in s_PendingDestroy.Where(p => p.at <= Time.time).ToList())
            {
                s_PendingDestroy.Remove((obj, at));
                DestroyNow(obj);
            }
            Input.EndFrame();
            if (s_PendingScene != null) LoadScene(s_PendingScene);
        }

        /// <summary>Steps frames until the condition holds or the time runs out; returns whether it held.</summary>
        public static bool StepUntil(Func<bool> condition, float maxSeconds = 30f, float deltaTime = 1f / 60f)
        {
            float end = Time.time + maxSeconds;
            while (!condition())
            {
                if (Time.time >= end) return false;
                Step(deltaTime);
            }
            return true;
        }

        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            float end = Time.time + seconds;
            while (Time.time < end) Step(deltaTime);
        }

        /// <summary>The player quits: OnApplicationQuit on every script, as the engine sends it.</summary>
        public static void Quit()
        {
            // Only OnApplicationQuit is sent, and nothing is disabled or destroyed; after
            // quitting, Unity also sends OnDisable and OnDestroy to the scripts.
            foreach (Behaviour b in Live(true)) b.Send("OnApplicationQuit");
        }

        public static void Pause(bool paused)
        {
            foreach (Behaviour b in Live(true)) b.Send("OnApplicationPause", paused);
        }

        static List<Behaviour> Live(bool includeDisabled = false)
        {
            return s_Objects.Where(g => !g.m_Destroyed && g.activeInHierarchy)
                .SelectMany(g => g.Components.OfType<Behaviour>())
                .Where(b => b.m_Awake && (includeDisabled || b.enabled)).ToList();
        }

        internal static void Advance(MonoBehaviour owner, Coroutine co)
        {
            while (co.m_Stack.Count > 0)
            {
                if (co.m_Done || owner.m_Destroyed) return;
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.m_Stack.Clear(); break; }
                if (!more) { co.m_Stack.Pop(); continue; }
                object yielded = top.Current;
                if (yielded is WaitForSeconds wait) { co.m_WaitUntil = Time.time + wait.m_Seconds; return; }
                if (yielded is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                // Any other yielded value, a Coroutine returned by StartCoroutine included, just
                // resumes the routine on the next frame; Unity waits for a yielded Coroutine to
                // finish.
                co.m_WaitUntil = Time.time;
                return;
            }
            co.m_Done = true;
            owner.m_Coroutines.Remove(co);
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.Subtree().ToList().ForEach(t => t.gameObject.m_KeepOnLoad = true);
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is null) return;
            s_PendingDestroy.Add((obj, Time.time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                if (go.m_InScene && go.activeInHierarchy) go.Deactivate();
                foreach (Transform t in go.transform.Subtree().ToList())
                {
                    foreach (Component c in t.gameObject.Components.ToList())
                    {
                        if (c is Behaviour b && b.m_Awake) b.Send("OnDestroy");
                        c.m_Destroyed = true;
                    }
                    t.gameObject.m_Destroyed = true;
                    s_Objects.Remove(t.gameObject);
                }
                if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.m_Awake && c.gameObject.activeInHierarchy)
                {
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                    if (b.enabled) b.Send("OnDisable");
                    b.Send("OnDestroy");
                }
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        /// <summary>Instantiate: copies the object's hierarchy and its components' fields, pointing
        /// references inside the copied hierarchy at the copies, as the engine does.</summary>
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            // Only GameObjects and Components give a source; cloning anything else, such as a
            // Material, throws a NullReferenceException on the next lines, whereas Unity's
            // Instantiate also copies such assets.
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyHierarchy(source, null, map, true);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.parent = parent;
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            foreach (Transform t in copy.transform.Subtree().ToList())
                if (t.gameObject.activeInHierarchy) t.gameObject.Activate();
            return (T)map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map, bool root)
        {
            GameObject copy = new GameObject(source.name, true);
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.Components.Where(c => !(c is Transform)))
                map[c] = copy.AttachComponent(c.GetType());
            foreach (Transform child in source.transform.m_Children)
                CopyHierarchy(child.gameObject, copy.transform, map, false);
            return copy;
        }

        /// <summary>
        /// Every instance field declared below the engine base classes is copied, private and
        /// non-serializable ones too; Unity's Instantiate copies only serialized fields and leaves
        /// the rest as a new instance would have them.
        /// </summary>
        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    f.SetValue(target, Remap(f.GetValue(source), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
            {
                Array copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType
                && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Other reference values, such as arrays or lists of plain data and instances of
            // ordinary classes, end up shared between original and copy; Unity's serialization
            // gives the copy its own instances of serializable ones.
            return value;
        }

    }
}
