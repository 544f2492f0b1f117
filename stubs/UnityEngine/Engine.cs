// Stand-in for the engine's player loop, which the host drives: scenes registered by the host,
// the life cycle of scripts (Awake, OnEnable, Start, FixedUpdate, Update, coroutines, Invoke,
// LateUpdate, OnDisable, OnDestroy), Instantiate as a deep copy, and Destroy at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, string> sceneNames = new Dictionary<string, string>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static int buildDepth;
        internal static bool buildingAsset;
        static string pendingScene;

        /// <summary>Called once a frame after LateUpdate (the tween package hooks in here).</summary>
        internal static event Action lateFrame;

        /// <summary>Set by Application.Quit.</summary>
        public static bool quitRequested { get; internal set; }

        internal sealed class Invocation
        {
            internal readonly MonoBehaviour target;
            internal readonly string method;
            internal readonly float time;

            internal Invocation(MonoBehaviour target, string method, float time)
            {
                this.target = target;
                this.method = method;
                this.time = time;
            }
        }

        // ---- what the host calls ----

        /// <summary>The scene loaded last, by the name it was registered with.</summary>
        public static string sceneName { get; private set; }

        /// <summary>Every object of the scene, and those kept across loads, in the order made.</summary>
        public static IEnumerable<GameObject> objects => sceneObjects.ToArray();

        /// <summary>A scene the game loads by name, and by build index where it has one.</summary>
        public static void RegisterScene(string name, Action build, int buildIndex = -1)
        {
            scenes[name] = build;
            sceneNames[name] = name;
            if (buildIndex >= 0)
            {
                scenes[buildIndex.ToString()] = build;
                sceneNames[buildIndex.ToString()] = name;
            }
        }

        /// <summary>Builds a prefab (kept out of the scene, never run) that Resources.Load finds by path.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            bool before = buildingAsset;
            buildingAsset = true;
            try { prefabs[path] = build(); }
            finally { buildingAsset = before; }
        }

        /// <summary>Runs the build, then wakes what it made, as loading a scene or a clone does.</summary>
        public static void Build(Action build)
        {
            buildDepth++;
            try { build(); }
            finally { buildDepth--; }
            if (buildDepth == 0) WakeAll();
        }

        public static bool HasScene(string scene) => scenes.ContainsKey(scene);

        /// <summary>Loads a scene at once (the start, or a test).</summary>
        public static void LoadScene(string scene)
        {
            foreach (GameObject go in sceneObjects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
            }
            sceneName = sceneNames[scene];
            Build(scenes[scene]);
        }

        /// <summary>Forgets every object, the time, input and saved state, as a new start of the program does.</summary>
        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject go in sceneObjects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            }
            behaviours.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            pendingScene = null;
            quitRequested = false;
            Time.Reset();
            Input.Reset();
            AudioListener.pause = false;
            Application.persistentDataPath = persistentDataPath;
            Application.isEditor = false;
            PlayerPrefs.Load();
            UnityCallSDK.Reset();
        }

        public static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour mb in all)
            {
                if (mb.live && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            // FixedUpdate runs exactly once a frame here, before Update. Unity runs it on a fixed
            // timestep, so it can run zero or several times in one frame.
            RunMessage(all, "FixedUpdate");
            RunMessage(all, "Update");
            RunCoroutines(false);
            RunInvokes();
            lateFrame?.Invoke();
            RunMessage(all, "LateUpdate");
            RunCoroutines(true);
            foreach (Object o in destroyQueue.ToArray())
            {
                DestroyNow(o);
            }
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.frameStep - 0.001);
            for (int i = 0; i < frames && !quitRequested; i++) Frame();
        }

        // ---- scenes ----

        internal static void RequestScene(string scene)
        {
            if (scenes.ContainsKey(scene)) pendingScene = scene;
            else Debug.LogError("Scene '" + scene + "' is not registered");
        }

        // ---- objects ----

        internal static void Register(GameObject go)
        {
            if (!go.isAsset) sceneObjects.Add(go);
        }

        internal static void OnComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && !c.gameObject.isAsset)
            {
                behaviours.Add(mb);
                if (buildDepth == 0 && mb.gameObject.activeInHierarchy) Awaken(mb);
            }
        }

        static void WakeAll()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && !mb.awoken && mb.gameObject.activeInHierarchy) Awaken(mb);
            }
        }

        static void Awaken(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
            if (!mb.destroyed && mb.enabled && !mb.live && mb.gameObject.activeInHierarchy)
            {
                mb.live = true;
                Call(mb, "OnEnable");
            }
        }

        static List<MonoBehaviour> Scripts(GameObject root)
        {
            var list = new List<MonoBehaviour>();
            void Walk(GameObject go)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb) list.Add(mb);
                }
                foreach (Transform child in go.transform.children) Walk(child.gameObject);
            }
            Walk(root);
            return list;
        }

        internal static void OnHierarchyActiveChanged(GameObject go)
        {
            if (buildDepth > 0 || go.isAsset) return;
            foreach (MonoBehaviour mb in Scripts(go))
            {
                if (mb.destroyed) continue;
                if (mb.gameObject.activeInHierarchy)
                {
                    if (!mb.awoken)
                    {
                        Awaken(mb);
                    }
                    else if (mb.enabled && !mb.live)
                    {
                        mb.live = true;
                        Call(mb, "OnEnable");
                    }
                }
                else if (mb.live)
                {
                    mb.live = false;
                    mb.coroutines.Clear();
                    Call(mb, "OnDisable");
                }
            }
        }

        internal static void OnEnabledChanged(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.gameObject.isAsset || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled && !mb.live)
            {
                mb.live = true;
                Call(mb, "OnEnable");
            }
            else if (!mb.enabled && mb.live)
            {
                mb.live = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                var objects = new List<GameObject>();
                void Walk(GameObject g)
                {
                    objects.Add(g);
                    foreach (Transform child in g.transform.children) Walk(child.gameObject);
                }
                Walk(go);
                List<MonoBehaviour> scripts = Scripts(go);
                foreach (MonoBehaviour mb in scripts) Disable(mb);
                foreach (MonoBehaviour mb in scripts)
                {
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                foreach (GameObject g in objects)
                {
                    foreach (Component c in g.components)
                    {
                        c.destroyed = true;
                        if (c is MonoBehaviour mb) behaviours.Remove(mb);
                    }
                    g.destroyed = true;
                    sceneObjects.Remove(g);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.awoken) Call(mb, "OnDestroy");
                    behaviours.Remove(mb);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            mb.coroutines.Clear();
            if (mb.live)
            {
                mb.live = false;
                Call(mb, "OnDisable");
            }
        }

        // ---- messages ----

        internal static MethodInfo FindMessage(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            if (messages.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameters)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            messages[key] = found;
            return found;
        }

        /// <summary>Calls a message method by name; an exception is logged and the frame goes on.</summary>
        internal static void Call(MonoBehaviour mb, string name, object value = null)
        {
            MethodInfo m = value != null ? FindMessage(mb.GetType(), name, 1) : null;
            object[] args = m != null ? new[] { value } : null;
            m ??= FindMessage(mb.GetType(), name, 0);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, args);
                // Only a Start that returns IEnumerator becomes a coroutine here. Any other
                // message that returns one is invoked and its result dropped, while Unity also
                // runs messages such as the collision messages as coroutines.
                if (result is IEnumerator routine && name == "Start") StartCoroutine(mb, routine, name);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        static void RunMessage(MonoBehaviour[] all, string name)
        {
            foreach (MonoBehaviour mb in all)
            {
                if (mb.live && mb.started && !mb.destroyed) Call(mb, name);
            }
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (Time.time < i.time) continue;
                invokes.Remove(i);
                if (!i.target.destroyed) Call(i.target, i.method);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(routine, name);
            mb.coroutines.Add(co);
            Advance(mb, co);
            return co;
        }

        static void Advance(MonoBehaviour mb, Coroutine co)
        {
            while (true)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    moved = false;
                    co.stack.Clear();
                }
                if (!mb.coroutines.Contains(co)) return;
                if (!moved)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count > 0) continue;
                    co.done = true;
                    mb.coroutines.Remove(co);
                    return;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingFor = current;
                co.resumeAt = current is WaitForSeconds w ? Time.time + w.seconds : 0;
                co.yieldFrame = Time.frameCount;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            switch (co.waitingFor)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= co.resumeAt && Time.frameCount > co.yieldFrame;
                case Coroutine other: return !endOfFrame && other.done;
                case WWW www: return !endOfFrame && www.isDone;
                default: return !endOfFrame && Time.frameCount > co.yieldFrame;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed) continue;
                foreach (Coroutine co in mb.coroutines.ToArray())
                {
                    if (mb.coroutines.Contains(co) && Ready(co, endOfFrame)) Advance(mb, co);
                }
            }
        }

        // ---- Instantiate ----

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>();
            bool before = buildingAsset;
            buildingAsset = false;
            buildDepth++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                foreach (KeyValuePair<object, object> pair in map)
                {
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                }
                copy.name = source.name + "(Clone)";
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally
            {
                buildDepth--;
                buildingAsset = before;
            }
            if (buildDepth == 0) WakeAll();
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.go = copy;
                copy.components.Add(made);
                OnComponentAdded(made);
                map[c] = made;
                if (c is Behaviour b) ((Behaviour)made).enabled = b.enabled;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                childCopy.transform.localScale = child.localScale;
            }
            return copy;
        }

        /// <summary>The engine copies a stand-in component whole, and of a script only what it serializes.</summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                bool standIn = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField));
                    if (f.IsNotSerialized || (!standIn && (!serialized || f.IsInitOnly))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map, 0));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out object copied) ? copied : o;
            if (depth > 8) return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map, depth + 1));
                return copy;
            }
            // Collections from System namespaces other than generic lists, such as a Dictionary in
            // a public field, are handed over as the same instance, so the clone shares them with
            // the original. Unity does not serialize dictionaries, so its clone keeps the one its
            // own field initializer made.
            if (value.GetType().IsSerializable && !(value is Delegate) && value.GetType().Namespace?.StartsWith("System") != true)
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    f.SetValue(copy, Remap(f.GetValue(value), map, depth + 1));
                }
                return copy;
            }
            return value;
        }
    }
}
