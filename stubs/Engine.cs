// Stand-in for the Unity engine, not the engine itself: it runs frames and sends the scripts'
// messages (Awake, Start, Update, coroutines, OnBecameInvisible) as the engine does, but draws
// nothing and simulates no physics. The start builds the scenes in code and drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side: scene builders, scene loading and the frame loop.
    /// </summary>
    public static class Engine
    {
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static AsyncOperation loading;
        // Not null while a scene is built: Awake waits until the builder returns.
        static List<Component> pendingAwake;
        static HashSet<Component> seen = new HashSet<Component>();

        /// <summary>
        /// Empties the world, as a new start of the program does.
        /// </summary>
        public static void Reset()
        {
            roots.Clear();
            coroutines.Clear();
            seen.Clear();
            loading = null;
            DG.Tweening.DOTween.tweens.Clear();
        }

        /// <summary>
        /// Destroys every root not kept by DontDestroyOnLoad, builds the scene, then sends Awake.
        /// </summary>
        public static void Load(int index)
        {
            foreach (var go in roots.Where(g => !g.kept).ToList())
            {
                Object.Destroy(go);
            }
            pendingAwake = new List<Component>();
            scenes[index]();
            var built = pendingAwake;
            pendingAwake = null;
            foreach (var c in built)
            {
                Wake(c);
            }
        }

        /// <summary>
        /// The objects active in the hierarchy, parents before their children.
        /// </summary>
        public static List<GameObject> Active()
        {
            return roots.SelectMany(ActiveTree).ToList();
        }

        static IEnumerable<GameObject> ActiveTree(GameObject go)
        {
            if (!go.activeSelf)
            {
                return Enumerable.Empty<GameObject>();
            }
            return new[] { go }.Concat(go.transform.children.SelectMany(t => ActiveTree(t.gameObject)));
        }

        /// <summary>
        /// Runs frames for the given seconds of game time.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame: pending Starts, Updates, Rigidbody2D moves, coroutines, tweens, visibility,
        /// then a step of the scene being loaded.
        /// </summary>
        public static void Frame()
        {
            Time.frameCount++;
            var all = Active().SelectMany(g => g.components).ToList();
            foreach (var c in all.Where(c => !c.started).ToList())
            {
                if (c.gameObject.activeInHierarchy)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            }
            foreach (var c in all.Where(c => c.started && c.gameObject.activeInHierarchy).ToList())
            {
                Send(c, "Update");
            }
            foreach (var body in all.OfType<Rigidbody2D>())
            {
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            foreach (var co in coroutines.ToList())
            {
                co.Step();
            }
            coroutines.RemoveAll(co => co.done);
            DG.Tweening.DOTween.Step(Time.deltaTime);
            CheckVisibility();
            StepLoading();
        }

        // The renderer's callback: an object that leaves the view after having been in it.
        static void CheckVisibility()
        {
            var cam = Camera.main;
            foreach (var c in Active().SelectMany(g => g.components).Where(c => Method(c, "OnBecameInvisible") != null))
            {
                if (cam != null && cam.InView(c.transform.position))
                {
                    seen.Add(c);
                }
                else if (seen.Remove(c))
                {
                    Send(c, "OnBecameInvisible");
                }
            }
        }

        // Progress rises to 0.9 over three frames; the frame after, the scene is swapped.
        static void StepLoading()
        {
            var op = loading;
            if (op == null)
            {
                return;
            }
            if (op.progress < 0.9f)
            {
                op.progress = Math.Min(op.progress + 0.3f, 0.9f);
                return;
            }
            loading = null;
            Load(op.index);
            op.isDone = true;
        }

        internal static void Wake(Component c)
        {
            if (pendingAwake != null)
            {
                pendingAwake.Add(c);
            }
            else if (!c.awoken && c.gameObject.activeInHierarchy)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
        }

        internal static void WakeTree(GameObject go)
        {
            foreach (var c in go.components.ToList())
            {
                Wake(c);
            }
            foreach (var t in go.transform.children.ToList())
            {
                WakeTree(t.gameObject);
            }
        }

        static MethodInfo Method(Component c, string name)
        {
            return c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>
        /// Calls the method of that name, of any access, when the component has it.
        /// </summary>
        internal static void Send(Component c, string name, object arg = null)
        {
            var m = Method(c, name);
            if (m != null)
            {
                var args = m.GetParameters().Length == 0 ? null : new[] { arg };
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Takes the object out of the scene at once; its components get no more messages.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var go = (GameObject)obj;
            go.destroyed = true;
            go.transform.SetParent(null);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copy = Copy(original, parent);
            Engine.WakeTree(copy);
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Copy(original, null);
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            Engine.WakeTree(copy);
            return copy;
        }

        // Copies the tree with its components' fields; references into the tree point at the copies.
        static GameObject Copy(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(original, parent, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = f.GetValue(pair.Key);
                        f.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out var mapped) ? mapped : value);
                    }
                }
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag, active = original.active };
            go.transform.SetParent(parent);
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (var c in original.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (var t in original.transform.children)
            {
                CopyTree(t.gameObject, go.transform, map);
            }
            return go;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool active = true, kept, destroyed;
        internal List<Component> components = new List<Component>();

        /// <summary>
        /// A new object joins the loaded scene as a root.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                Engine.WakeTree(this);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Wake(c);
            return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToList())
            {
                Engine.Send(c, methodName, value);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Active().FirstOrDefault(g => g.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            return co;
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Runs to its first yield at once; null resumes next frame, WaitForSeconds after that much frame
    /// time. It ends with its object.
    /// </summary>
    public class Coroutine
    {
        MonoBehaviour owner;
        IEnumerator routine;
        float wait;
        int frame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            Next();
        }

        void Next()
        {
            done = !routine.MoveNext();
            wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            frame = Time.frameCount;
        }

        internal void Step()
        {
            if (done || !owner.gameObject.activeInHierarchy)
            {
                done = true;
                return;
            }
            if (frame == Time.frameCount || (wait -= Time.deltaTime) > 0.0001f)
            {
                return;
            }
            Next();
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Position is the parent's position plus localPosition; rotation and scale don't carry to
    /// children. A new parent keeps the local position.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Transform parent => parentTransform;

        public void SetParent(Transform p)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            else
            {
                Engine.roots.Remove(gameObject);
            }
            parentTransform = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            else if (!gameObject.destroyed)
            {
                Engine.roots.Add(gameObject);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }
}
