// Stand-in for the core of the Unity engine: objects, components, the scene and the frame loop,
// written from the project's calls. Host is the host's side: it builds, runs and clears a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool dead { get { return destroyed; } }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.dead;
            bool bNull = ReferenceEquals(b, null) || b.dead;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        internal Object Clone() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Copy clones each component member by member, so a list or array field stays shared
            // with the original, and only fields that hold an Object directly are pointed at the
            // copies; Unity copies serialized lists and arrays and also remaps the references
            // inside them.
            GameObject copy = Host.Copy(original as GameObject, map);
            // References inside the copied tree point at the copies, as Unity does.
            foreach (Component c in copy.Tree().SelectMany(g => g.components))
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped))
                            f.SetValue(c, mapped);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (GameObject g in copy.Tree())
                g.Wake();
            return copy as T;
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
                Host.doomed.Add(obj);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = Host.objects.Where(g => g.live)
                .SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType).Cast<Object>())
                .ToList();
            var array = (Object[])Array.CreateInstance(type, found.Count);
            for (int i = 0; i < array.Length; i++)
                array[i] = found[i];
            return array;
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    }

    public class GameObject : Object
    {
        internal bool active = true;
        internal bool prefab;
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return active; } }

        internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        // In the scene (not a prefab, not destroyed) and active.
        internal bool live { get { return !destroyed && activeInHierarchy && !transform.root.gameObject.prefab; } }

        public void SetActive(bool value)
        {
            if (active != value)
                Host.Change(this, () => active = value);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { go = this };
            components.Add(c);
            if (c is Behaviour b && live)
                b.Wake();
            return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            // When a component has no method of that name, the call does nothing here, while
            // Unity's SendMessage by default logs an error that the message has no receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                Host.Call(b, methodName, value);
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject g in child.gameObject.Tree())
                    yield return g;
        }

        internal void Wake()
        {
            foreach (Behaviour b in components.OfType<Behaviour>().ToList())
                if (live)
                    b.Wake();
        }

        internal void Sleep()
        {
            foreach (Behaviour b in components.OfType<Behaviour>().ToList())
                if (b.awoken && b.enabled)
                    Host.Call(b, "OnDisable");
            Host.coroutines.RemoveAll(c => c.owner.go == this);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        internal override bool dead { get { return destroyed || go.destroyed; } }

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go.transform; } }

        public override string name { get { return go.name; } set { go.name = value; } }

        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found)
                    return found;
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                if (awoken && go.live)
                    Host.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Host.Call(this, "Awake");
            }
            if (on && go.live)
                Host.Call(this, "OnEnable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(c);
            Host.Step(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Host.Call(this, methodName)); }

        public Coroutine StartCoroutine(string methodName, object value) { return StartCoroutine((IEnumerator)Host.Call(this, methodName, value)); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Keeps the world position and rotation, as Unity does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Only position and rotation are kept here; the local scale is left as it was,
                // whereas Unity also adjusts the local scale to keep the world scale.
                Vector3 p = position;
                Quaternion r = rotation;
                Host.Change(go, () =>
                {
                    parentTransform?.children.Remove(this);
                    parentTransform = value;
                    value?.children.Add(this);
                });
                position = p;
                rotation = r;
            }
        }

        internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        internal Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

        internal Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform GetChild(int index) { return children[index]; }

        public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 s = lossyScale;
            return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int frame;
    }

    // The host's part: the scene it builds, the frames it runs, and a fresh start between runs.
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static double time;
        static int frameCount;

        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            doomed.Clear();
            operations.Clear();
            time = frameCount = 0;
            Time.time = Time.deltaTime = 0;
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Debug.logged.Clear();
            Application.openedURL = Handheld.moviePath = null;
            UnityEngine.XR.XRSettings.enabled = false;
            UnityEngine.SceneManagement.SceneManager.active = "Scene";
            Vuforia.VuforiaARController.Instance = new Vuforia.VuforiaARController();
            Vuforia.TrackerManager.Instance = new Vuforia.TrackerManager();
            // Every Reset sets seed 0 here, whereas Unity starts its generator from a different
            // seed on each run.
            Random.InitState(0);
        }

        // An object outside the scene, that only Instantiate brings in.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { prefab = true };
        }

        public static void Run(float seconds, float deltaTime = 0.125f)
        {
            for (float t = 0; t < seconds; t += deltaTime)
                Frame(deltaTime);
        }

        /// <summary>
        /// Only Start and Update are called in this stub; Unity's FixedUpdate and LateUpdate are
        /// never sent, and nothing is rendered between the updates and the end-of-frame step.
        /// </summary>
        public static void Frame(float deltaTime = 0.125f)
        {
            frameCount++;
            time += deltaTime;
            Time.time = (float)time;
            Time.deltaTime = deltaTime;
            foreach (AsyncOperation op in operations.ToList())
                op.Advance();
            foreach (Behaviour b in Live())
                if (!b.started && b.enabled && b.go.live)
                {
                    b.started = true;
                    // A Start that returns IEnumerator is only invoked here, and the enumerator it
                    // returns is dropped, whereas Unity runs such a Start as a coroutine.
                    Call(b, "Start");
                }
            foreach (Behaviour b in Live())
                if (b.started && b.enabled && b.go.live)
                    Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && c.frame < frameCount && Ready(c.routine.Current, c))
                    Step(c);
            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && c.routine.Current is WaitForEndOfFrame)
                    Step(c);
            foreach (Object o in doomed.ToList())
                Kill(o);
            doomed.Clear();
            Input.EndFrame();
        }

        static List<Behaviour> Live()
        {
            return objects.Where(g => g.live).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
        }

        static bool Ready(object wait, Coroutine c)
        {
            if (wait is WaitForSeconds)
                return time >= c.resumeAt - 1e-6;
            if (wait is AsyncOperation op)
                return op.isDone;
            // A yielded Coroutine counts as ready here, so the caller resumes on the next frame
            // instead of waiting for the inner coroutine to finish, as it would in Unity.
            return !(wait is WaitForEndOfFrame);
        }

        internal static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            c.frame = frameCount;
            if (c.routine.Current is WaitForSeconds w)
                c.resumeAt = time + w.seconds;
        }

        // Runs a change of activity, parent or life, then wakes or puts to sleep what it turned on or off.
        internal static void Change(GameObject go, Action change)
        {
            List<GameObject> tree = go.Tree().ToList();
            List<bool> before = tree.Select(g => g.live).ToList();
            change();
            for (int i = 0; i < tree.Count; i++)
                if (tree[i].live != before[i])
                {
                    if (before[i])
                        tree[i].Sleep();
                    else
                        tree[i].Wake();
                }
        }

        /// <summary>
        /// No OnDestroy is sent here, for either a GameObject or a component, unlike Unity; only
        /// OnDisable reaches behaviours that were awake, enabled and live.
        /// </summary>
        internal static void Kill(Object o)
        {
            if (o is GameObject g && !g.destroyed)
            {
                Change(g, () =>
                {
                    foreach (GameObject d in g.Tree())
                        d.destroyed = true;
                });
                g.transform.parent?.children.Remove(g.transform);
                objects.RemoveAll(x => x.destroyed);
            }
            else if (o is Component c && !c.dead)
            {
                if (c is Behaviour b && b.awoken && b.enabled && c.go.live)
                    Call(b, "OnDisable");
                c.destroyed = true;
                c.go.components.Remove(c);
                coroutines.RemoveAll(x => x.owner == c);
            }
        }

        internal static void Unload()
        {
            foreach (GameObject g in objects.Where(g => !g.transform.root.gameObject.prefab && g.transform.parent == null).ToList())
                Kill(g);
        }

        internal static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component k = (Component)c.Clone();
                k.go = copy;
                if (k is Behaviour b)
                    b.awoken = b.started = false;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform k = Copy(child.gameObject, map).transform;
                k.parent = copy.transform;
                k.localPosition = child.localPosition;
                k.localRotation = child.localRotation;
            }
            return copy;
        }

        // Calls a message or a method by name, private ones too, as Unity does.
        internal static object Call(object target, string method, object value = null)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, method), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method);
                messages[(type, method)] = m;
            }
            if (m == null)
                return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }
    }
}
