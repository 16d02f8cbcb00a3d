// A stand-in for the Unity engine, not Unity: the object model, the frame loop, coroutines, timed calls and
// scenes, just enough for the scripts in src/ to run. The host (example/) registers the scenes and drives the frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Destroy takes effect at once here, so the object equals null straight away, while Unity
        /// waits until the current frame's update loop is over.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g) g.Kill();
            else if (obj is not null) obj.destroyed = true;
        }

        /// <summary>
        /// Marks the root of the object's hierarchy to be kept, where Unity acts only on root
        /// objects and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.keep = true;

        public static T FindObjectOfType<T>() where T : Object => Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault(c => !c.destroyed);

        /// <summary>
        /// Only a GameObject can be cloned, and only its own components, as shallow field copies:
        /// no children, no parent, and fields pointing at the source's components keep pointing
        /// there. Unity copies the whole hierarchy and remaps those references.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Skip(1))
            {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour b) b.awoken = b.started = false;
                clone.components.Add(copy);
            }
            Engine.Wake();
            return clone as T;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, keep;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.all.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// No OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (!Engine.building) Engine.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);

        internal void Kill()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.children.ForEach(t => t.gameObject.Kill());
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        public Vector3 position, eulerAngles, localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        Transform up;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => up;
            set { up?.children.Remove(this); up = value; value?.children.Add(this); }
        }
        public Transform root => up is null ? this : up.root;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { owner = this };
            r.stack.Push(routine);
            Engine.routines.Add(r);
            r.Advance();
        }

        public void StopAllCoroutines() => Engine.routines.ForEach(r => r.stopped |= ReferenceEquals(r.owner, this));

        public void Invoke(string methodName, float time) => Engine.After(time, this, () => Engine.Send(this, methodName));
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame { }

    class Routine
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool stopped;
        object wait;
        double until;
        int frame;

        /// <summary>
        /// Any yield other than WaitForSeconds, WaitForEndOfFrame included, resumes on a later
        /// frame, while Unity resumes WaitForEndOfFrame at the end of the same frame.
        /// </summary>
        internal bool Ready() => wait is WaitForSeconds ? Engine.clock + 1e-6 >= until : Engine.frame > frame;

        // Runs to the next yield; a yielded IEnumerator runs nested.
        internal void Advance()
        {
            while (stack.Count > 0 && !stopped)
            {
                var top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
                wait = top.Current;
                frame = Engine.frame;
                if (wait is WaitForSeconds w) until = Engine.clock + w.seconds;
                return;
            }
            stopped = true;
        }
    }

    // The player loop. The host registers scenes, starts, holds keys and runs frames.
    public static class Engine
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        static List<(double at, Object target, System.Action call)> timers = new List<(double, Object, System.Action)>();
        static Dictionary<int, (string name, System.Action build)> scenes = new Dictionary<int, (string, System.Action)>();
        static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
        internal static bool building;
        internal static int pending = -1, frame;
        internal static double clock;
        internal static SceneManagement.Scene scene;
        public static bool quit;

        public static void Scene(int buildIndex, string name, System.Action build) => scenes[buildIndex] = (name, build);

        public static void Start(string prefsFile)
        {
            all.ForEach(g => g.Kill());
            routines.Clear();
            timers.Clear();
            Physics.contacts.Clear();
            Input.held.Clear();
            clock = 0;
            Time.timeScale = 1;
            quit = false;
            PlayerPrefs.Load(prefsFile);
            Load(0);
        }

        public static void Hold(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }
        public static void Release(KeyCode key) => Input.held.Remove(key);

        public static List<GameObject> Live() => all.Where(g => g.activeInHierarchy).ToList();

        public static void Frame()
        {
            frame++;
            clock += Time.deltaTime;
            Wake();
            foreach (var b in Behaviours())
                if (b.awoken && !b.started && !b.destroyed) { b.started = true; Send(b, "Start"); }
            // FixedUpdate runs exactly once per frame here, while Unity runs it as often as its
            // fixed timestep fits into the elapsed time.
            if (Time.timeScale > 0) { Each("FixedUpdate"); Physics.Step(); }
            Each("Update");
            foreach (var r in routines.ToList())
                if (!r.stopped && r.owner.gameObject.activeInHierarchy && r.Ready()) r.Advance();
            routines.RemoveAll(r => r.stopped || r.owner.destroyed);
            foreach (var t in timers.Where(t => t.at <= clock + 1e-6).OrderBy(t => t.at).ToList())
            {
                timers.Remove(t);
                if (!t.target.destroyed) t.call();
            }
            Event.current = new Event { isKey = Input.down.Count > 0, keyCode = Input.down.FirstOrDefault() };
            Each("OnGUI");
            Input.down.Clear();
            all.RemoveAll(g => g.destroyed);
            if (pending >= 0) { Load(pending); Frame(); } // a new scene runs its first frame before any input
        }

        // Unity deserializes a scene before Awake: the builder sets the fields, then Awake runs.
        static void Load(int buildIndex)
        {
            pending = -1;
            all.Where(g => !g.transform.root.gameObject.keep).ToList().ForEach(g => g.Kill());
            all.RemoveAll(g => g.destroyed);
            scene = new SceneManagement.Scene { buildIndex = buildIndex, name = scenes[buildIndex].name };
            building = true;
            scenes[buildIndex].build();
            building = false;
            Wake();
        }

        internal static void Wake()
        {
            foreach (var b in Behaviours())
                if (!b.awoken && !b.destroyed) { b.awoken = true; Send(b, "Awake"); }
        }

        static List<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static void Each(string method)
        {
            foreach (var b in Behaviours())
                if (b.started && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, method);
        }

        internal static void After(float seconds, Object target, System.Action call) => timers.Add((clock + seconds, target, call));

        internal static void Send(MonoBehaviour b, string method, params object[] args)
        {
            var key = (b.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }
}
