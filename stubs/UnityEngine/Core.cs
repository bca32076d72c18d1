// Stand-in for the Unity engine's object model and player loop: Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, coroutines, scenes and Time. It keeps state and calls the
// scripts' messages the way Unity does; it simulates no physics and draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model and player loop. Each GameObject registers in
    /// PlayerLoop.objects when created. Frame advances time by a fixed sixtieth of a second, scaled
    /// by timeScale, then calls Start, FixedUpdate, Update, due coroutines and Invoke timers,
    /// LateUpdate and end-of-frame coroutines, and finally carries out queued Destroy calls and any
    /// pending scene load. Messages are found by reflection, and Build holds back Awake and
    /// OnEnable until all of a scene's objects exist.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        static bool Dead(Object o) => o is null || o.destroyed;
        /// <summary>A destroyed object converts to false and compares equal to null, as in Unity.</summary>
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override string ToString() => name;
        internal Object Copy() => (Object)MemberwiseClone();

        /// <summary>
        /// Casts the original to GameObject, so passing a component throws InvalidCastException
        /// here, whereas Unity clones the component's whole object and returns the copied
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)(Object)PlayerLoop.Clone((GameObject)(Object)original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = PlayerLoop.Clone((GameObject)(Object)original, null, false, false);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            PlayerLoop.AwakeTree(clone);
            return (T)(Object)clone;
        }
        /// <summary>Takes effect at the end of the frame; null or an already destroyed object is ignored.</summary>
        public static void Destroy(Object obj) { if (obj) PlayerLoop.pendingDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) { if (obj) PlayerLoop.Kill(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root as kept even when called on a child object, while Unity honours this
            // call only for root objects and warns otherwise.
            if (go) go.transform.root.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;
        internal bool asset;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            asset = PlayerLoop.loadingAsset;
            components.Add(new Transform { gameObject = this });
            if (!asset) PlayerLoop.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            List<MonoBehaviour> before = transform.Behaviours(true).Where(b => b.gameObject.activeInHierarchy).ToList();
            active = value;
            foreach (MonoBehaviour b in transform.Behaviours(true))
            {
                bool was = before.Contains(b), now = b.gameObject.activeInHierarchy;
                if (now && !was) PlayerLoop.Wake(b);
                if (was && !now) PlayerLoop.Sleep(b);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            if (c is RectTransform rt)
            {
                Transform old = transform;
                rt.localPosition = old.localPosition; rt.localRotation = old.localRotation; rt.localScale = old.localScale;
                rt.parentTransform = old.parentTransform;
                rt.children.AddRange(old.children);
                foreach (Transform child in rt.children) child.parentTransform = rt;
                if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
                components[0] = rt;
                old.destroyed = true;
                return rt;
            }
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) PlayerLoop.Wake(mb);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>Calls every method of that name on the object's MonoBehaviours; a coroutine method is started.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                    received |= PlayerLoop.Call(b, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Active objects only, the oldest first.</summary>
        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => PlayerLoop.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy) PlayerLoop.Call(mb, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public static void print(object message) => Debug.Log(message);
        /// <summary>
        /// Starts the coroutine even when the object is inactive, whereas Unity refuses and logs an
        /// error in that case.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.Run(this, routine);
        public Coroutine StartCoroutine(string methodName) =>
            PlayerLoop.Run(this, (IEnumerator)PlayerLoop.Method(GetType(), methodName, 0).Invoke(this, null));
        public void Invoke(string methodName, float time) => PlayerLoop.timers.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (!worldPositionStays) return;
            position = pos;
            rotation = rot;
            localScale = p == null ? scale : Divide(scale, p.lossyScale);
        }

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            return Divide(Quaternion.Inverse(localRotation) * (inParent - localPosition), localScale);
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy) yield break;
            yield return gameObject;
            foreach (Transform child in children.ToList())
                foreach (GameObject g in child.Tree(includeInactive)) yield return g;
        }
        internal IEnumerable<MonoBehaviour> Behaviours(bool includeInactive) =>
            Tree(includeInactive).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction { }

    /// <summary>
    /// The one public addition of the stand-in: the host's side of the engine. It runs frames, loads
    /// scenes through the host's SceneBuilder, and composes a scene with Build.
    /// </summary>
    public static class PlayerLoop
    {
        /// <summary>Builds the named scene's objects; set by the host.</summary>
        public static Action<string> SceneBuilder;
        public static string SceneName { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> timers = new List<(MonoBehaviour, string, float)>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static string pendingScene;
        internal static bool loadingAsset;
        static bool composing;

        /// <summary>Composes objects as a scene does: the new objects' Awake and OnEnable run once all are in place.</summary>
        internal static void Build(Action compose)
        {
            int existing = objects.Count;
            composing = true;
            try { compose(); }
            finally { composing = false; }
            foreach (GameObject g in objects.Skip(existing).ToList())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Wake(b);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        public static void Frame()
        {
            // Every frame lasts exactly 1/60 second of unscaled time, unlike Unity, which measures
            // the real time between frames; for example, timeScale 0.5 gives a deltaTime of about
            // 0.0083.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            Time.unscaledTime += 1 / 60f;
            List<MonoBehaviour> live = Live();
            foreach (MonoBehaviour b in live)
                if (b.awoken && !b.started && Running(b))
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            // FixedUpdate runs exactly once per frame, or not at all when timeScale is 0, while
            // Unity runs it as many times as fixedDeltaTime fits into the elapsed time, which can
            // be zero or several times.
            if (Time.timeScale > 0) Each("FixedUpdate");
            Each("Update");
            Resume(false);
            foreach (var t in timers.Where(t => t.at <= Time.time).ToList())
            {
                timers.Remove(t);
                if (Running(t.owner)) Call(t.owner, t.method, null);
            }
            Each("LateUpdate");
            Resume(true);
            FlushDestroy();
            Input.EndFrame();
            if (pendingScene != null) LoadNow();
        }

        static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(g);
            if (SceneName != null) SceneManager.RaiseUnloaded(new Scene { name = SceneName });
            FlushDestroy();
            SceneName = name;
            Build(() => SceneBuilder?.Invoke(name));
        }

        /// <summary>Destroys every object and clears the loop's state, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Kill(g);
            pendingDestroy.Clear(); timers.Clear(); routines.Clear();
            pendingScene = null; SceneName = null;
            Time.timeScale = 1;
        }

        static void FlushDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (o) Kill(o);
            }
        }

        static List<MonoBehaviour> Live() => objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        static bool Running(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;
        static void Each(string message)
        {
            foreach (MonoBehaviour b in Live())
                if (b.started && Running(b)) Call(b, message, null);
        }

        internal static void AwakeTree(GameObject root)
        {
            foreach (MonoBehaviour b in root.transform.Behaviours(false)) Wake(b);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (composing || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            if (b && b.enabled) Call(b, "OnEnable", null);
        }

        internal static void Sleep(MonoBehaviour b)
        {
            if (b.awoken && b.enabled) Call(b, "OnDisable", null);
            routines.RemoveAll(r => r.owner == b);
        }

        internal static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
                foreach (Component c in g.components.ToList()) Kill(c);
                g.transform.parentTransform?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b && b.awoken)
                {
                    if (b.gameObject.activeInHierarchy) Sleep(b);
                    Call(b, "OnDestroy", null);
                }
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        /// <summary>Calls a message by name with no argument or with value; a returned IEnumerator is started as a coroutine.</summary>
        internal static bool Call(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = Method(b.GetType(), name, 1) ?? Method(b.GetType(), name, 0);
            if (m == null) return false;
            object result;
            try { result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine) Run(b, routine);
            return true;
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                if (!top.MoveNext()) { c.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = top.Current switch
                {
                    WaitForSeconds w => (object)(Time.time + w.seconds, false),
                    WaitForSecondsRealtime r => (Time.unscaledTime + r.seconds, true),
                    _ => top.Current,
                };
                return;
            }
            routines.Remove(c);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToList())
            {
                if (!routines.Contains(c)) continue;
                if (!Running(c.owner)) { routines.Remove(c); continue; }
                bool due = c.wait is ValueTuple<float, bool> t
                    ? !endOfFrame && (t.Item2 ? Time.unscaledTime : Time.time) >= t.Item1
                    : endOfFrame == c.wait is WaitForEndOfFrame;
                if (due) Step(c);
            }
        }

        /// <summary>Clones an object with its children and components; references inside the clone point at the clone.</summary>
        internal static GameObject Clone(GameObject original, Transform parent, bool worldPositionStays, bool wake = true)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CopyTree(original, map);
            clone.name = original.name + "(Clone)";
            foreach (Object copy in map.Values)
                if (copy is Component c && !(c is Transform)) Remap(c, map);
            if (parent != null) clone.transform.SetParent(parent, worldPositionStays);
            if (wake) AwakeTree(clone);
            return clone;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            g.components.Clear();
            map[source] = g;
            foreach (Component c in source.components)
            {
                Component n = (Component)c.Copy();
                n.gameObject = g;
                if (n is MonoBehaviour b) b.awoken = b.started = false;
                if (n is Transform t) { t.parentTransform = null; t.children = new List<Transform>(); }
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cg = CopyTree(child.gameObject, map);
                cg.transform.parentTransform = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static readonly MethodInfo CopyValue = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            object Map(object v) => v is Object o ? (map.TryGetValue(o, out Object m) ? m : v)
                : v != null && v.GetType().IsClass && v.GetType().IsSerializable && !(v is string) ? CopyValue.Invoke(v, null) : v;
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is UnityEventBase) f.SetValue(c, Activator.CreateInstance(v.GetType()));
                    else if (v is Array a)
                    {
                        Array copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i)), i);
                        f.SetValue(c, copy);
                    }
                    else if (v is IList list && v.GetType().IsGenericType)
                    {
                        IList copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object item in list) copy.Add(Map(item));
                        f.SetValue(c, copy);
                    }
                    else f.SetValue(c, Map(v));
                }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type;
        public RequireComponent(Type type) { m_Type = type; }
    }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        public static event UnityAction<Scene> sceneUnloaded;
        internal static void RaiseUnloaded(Scene scene) => sceneUnloaded?.Invoke(scene);
        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => PlayerLoop.pendingScene = sceneName;
        /// <summary>
        /// Only raises sceneUnloaded and destroys no objects, unlike Unity, which unloads that
        /// scene's objects; the returned operation reports no progress or completion.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            RaiseUnloaded(new Scene { name = sceneName });
            return new AsyncOperation();
        }
    }
}
