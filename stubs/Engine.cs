// Stand-in for the Unity engine's object model and player loop (UnityEngine): objects, components,
// the hierarchy, Instantiate and Destroy, coroutines and Invoke, and the frames. Engine is the host's
// part: it registers and loads scenes, runs frames and resets the world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.Gone, bn = b is null || b.Gone;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        internal virtual bool Gone { get { return destroyed; } }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            // Unity clones a component's whole GameObject and returns the copied component, but
            // here an original that is not a GameObject gives null, and Clone then fails on a null
            // reference.
            GameObject src = original as GameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(src, map);
            foreach (var pair in map)
                if (pair.Value is Component c) Remap(c, map);
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!Engine.building && copy.activeInHierarchy) Engine.AwakeTree(copy);
            return copy as T;
        }

        static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
            map[src] = go;
            foreach (Component c in src.components)
            {
                // Every field is copied shallowly here, private and non-serialized ones included,
                // whereas Unity's Instantiate copies only serialized fields and leaves the rest at
                // their defaults; Remap also redirects only single Object fields and Object
                // arrays, not lists as Unity does.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                copy.Cloned();
                if (copy is Transform t) go.transform = t;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = Clone(child.gameObject, map);
                Engine.roots.Remove(cc);
                cc.transform.parentT = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        /// <summary>References that point inside the original point inside the copy.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
                    else if (v is Object[] arr)
                    {
                        var a = (Object[])arr.Clone();
                        for (int i = 0; i < a.Length; i++)
                            if (a[i] is Object e && map.TryGetValue(e, out Object m)) a[i] = m;
                        f.SetValue(c, a);
                    }
                }
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.destroyQueue.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as GameObject) ?? ((Component)target).gameObject).kept = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (GameObject go in Engine.All())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true, kept;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject(string name = "GameObject") : this(name, true) { }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            Engine.roots.Add(this);
            if (withTransform) transform = AddComponent<Transform>();
        }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && !Gone && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            // Only Awake runs, once, on the first activation; unlike Unity, no OnEnable or
            // OnDisable is called when the object turns on or off.
            if (!was && activeInHierarchy && !Engine.building) Engine.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform t) transform = t;
            components.Add(c);
            if (!Engine.building && activeInHierarchy && c is MonoBehaviour b) Engine.Awake(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        /// <summary>
        /// Inactive children are searched too, unlike Unity's default, which skips components on
        /// inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T t = GetComponent<T>();
            if (t != null) return t;
            foreach (Transform child in transform.children)
            {
                t = child.gameObject.GetComponentInChildren<T>();
                if (t != null) return t;
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            T t = GetComponent<T>();
            return t != null || transform.parentT == null ? t : transform.parentT.gameObject.GetComponentInParent<T>();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal override bool Gone { get { return destroyed || gameObject.Gone; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        internal virtual void Cloned() { }
        internal new object MemberwiseClone() { return base.MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override void Cloned() { awoken = started = false; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            if (Engine.Advance(co)) Engine.coroutines.Add(co);
            return co;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.Item1 == this && i.Item2 == methodName);
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal override void Cloned() { children = new List<Transform>(); parentT = null; }

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentT; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentT != null) parentT.children.Remove(this);
                else Engine.roots.Remove(gameObject);
                parentT = value;
                if (value != null) value.children.Add(this);
                else Engine.roots.Add(gameObject);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            // Parents' localScale is ignored and only their position and rotation are used, while
            // Unity also folds the parents' scale into the world position.
            get { return parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition; }
            set { localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
    }

    public class RectTransform : Transform { }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>
    /// The host's part: scenes are registered by name and built in code; frames run in steps of
    /// 0.02 s. Objects a builder creates get their Awake once the whole scene is built.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(MonoBehaviour, string, float)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<(Object, float)> destroyQueue = new List<(Object, float)>();
        internal static bool building;
        internal static string pendingScene;
        internal static AsyncOperation pendingOp;
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void Register(string scene, Action builder) { scenes[scene] = builder; }

        /// <summary>Every object not kept by DontDestroyOnLoad goes, and the named scene is built.</summary>
        public static void Load(string scene)
        {
            foreach (GameObject go in roots.ToArray())
                if (!go.kept) Kill(go);
            building = true;
            int first = roots.Count;
            try { scenes[scene](); }
            finally { building = false; }
            foreach (GameObject go in roots.GetRange(first, roots.Count - first))
                if (go.activeInHierarchy) AwakeTree(go);
        }

        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) Kill(go);
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            CnControls.CnInputManager.axes.Clear();
            Time.timeScale = 1f;
            Time.time = 0f;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds / 0.02f); i++) Step();
        }

        public static IEnumerable<GameObject> All()
        {
            var list = new List<GameObject>();
            foreach (GameObject go in roots.ToArray()) Collect(go.transform, list);
            return list;
        }

        static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform c in t.children) Collect(c, list);
        }

        internal static void AwakeTree(GameObject go)
        {
            var list = new List<GameObject>();
            Collect(go.transform, list);
            foreach (GameObject o in list)
                if (o.activeInHierarchy)
                    foreach (Component c in o.components.ToArray())
                        if (c is MonoBehaviour b) Awake(b);
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        internal static object Call(MonoBehaviour b, string method, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length != args.Length) return null;
            try { return m.Invoke(b, args); }
            catch (TargetInvocationException e) { Console.WriteLine("Exception: " + e.InnerException); }
            return null;
        }

        public static void Step()
        {
            if (pendingScene != null)
            {
                if (pendingOp != null && pendingOp.progress < 0.9f) pendingOp.progress += 0.1f;
                else
                {
                    string scene = pendingScene;
                    pendingScene = null;
                    Load(scene);
                    if (pendingOp != null) pendingOp.isDone = true;
                }
            }
            Time.frameCount++;
            // Every frame advances game time by exactly 0.02 s times timeScale, whatever the real
            // time taken; Unity measures deltaTime from the real frame.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = new List<MonoBehaviour>();
            foreach (GameObject go in All())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour b && b.enabled && b.awoken) live.Add(b);
            foreach (MonoBehaviour b in live)
                if (!b.started && Alive(b))
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
                }
            // FixedUpdate runs exactly once per frame whenever timeScale is above zero, while
            // Unity runs it as many times as fixedDeltaTime fits into the scaled time passed, so
            // at timeScale 0.5 Unity runs it about every other frame.
            if (Time.timeScale > 0f)
            {
                foreach (MonoBehaviour b in live) if (Alive(b)) Call(b, "FixedUpdate");
                Physics.Triggers();
            }
            foreach (MonoBehaviour b in live) if (Alive(b)) Call(b, "Update");
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner.Gone || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
                else if (Time.frameCount > co.frame && Time.time >= co.resumeAt && !(co.routine.Current is AsyncOperation op && !op.isDone))
                    if (!Advance(co)) coroutines.Remove(co);
            foreach (var inv in invokes.ToArray())
                if (Time.time >= inv.Item3 && invokes.Remove(inv) && !inv.Item1.Gone) Call(inv.Item1, inv.Item2);
            foreach (MonoBehaviour b in live) if (Alive(b)) Call(b, "LateUpdate");
            foreach (var d in destroyQueue.ToArray())
                if (Time.time >= d.Item2 && destroyQueue.Remove(d))
                    if (d.Item1 is GameObject go) Kill(go);
                    else
                    {
                        d.Item1.destroyed = true;
                        ((Component)d.Item1).gameObject.components.Remove((Component)d.Item1);
                    }
        }

        /// <summary>Runs a coroutine to its next yield; false once it has ended or thrown.</summary>
        internal static bool Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception: " + e);
                return false;
            }
            co.frame = Time.frameCount;
            co.resumeAt = Time.time + (co.routine.Current is WaitForSeconds w ? w.seconds : 0f);
            return true;
        }

        static bool Alive(MonoBehaviour b) { return !b.Gone && b.enabled && b.gameObject.activeInHierarchy; }

        /// <summary>
        /// The whole tree is marked destroyed without any OnDisable or OnDestroy call, which Unity
        /// makes on each destroyed behaviour.
        /// </summary>
        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            var list = new List<GameObject>();
            Collect(go.transform, list);
            foreach (GameObject o in list) o.destroyed = true;
            if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
            roots.Remove(go);
        }
    }
}
