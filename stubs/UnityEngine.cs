// Stand-in for the Unity engine (UnityEngine): not Unity, only the members that the scripts in src/
// call, each doing its work plainly, and a player loop (Engine) that the start and the tests drive
// frame by frame in place of the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class Header : Attribute
    {
        public Header(string header) { }
    }

    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>
        /// Only a GameObject can be passed in this stub: a component fails the cast and throws,
        /// unlike Unity, which clones the component's whole object and returns the matching
        /// component of the copy.
        /// </summary>
        public static Object Instantiate(Object original) { return ((GameObject)original).Clone(null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.live).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
        /// <summary>
        /// Destruction happens at once in this stub and only a GameObject is accepted; Unity's
        /// Destroy waits until the end of the current frame and can also remove a single component.
        /// </summary>
        public static void Destroy(Object obj) { DestroyImmediate(obj); }
        public static void DestroyImmediate(Object obj) { ((GameObject)obj).DestroyTree(); }
        /// <summary>
        /// A component fails the cast here, while Unity accepts a component and keeps its object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, asset;
        private bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            // Every object here gets a RectTransform, while Unity gives objects that are not UI a
            // plain Transform; the tests ask a plain object for its RectTransform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            if (!asset) { Engine.objects.Add(this); }
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool live { get { return !destroyed && !asset && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            active = value;
            if (live) { Awaken(); }
        }

        // Awake runs once, when the object is first active in a scene.
        private void Awaken()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken && !b.destroyed && live)
                {
                    b.awoken = true;
                    Engine.Call(b, "Awake");
                }
            }
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.live) { child.gameObject.Awaken(); }
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            Engine.SetDefaults(c);
            components.Add(c);
            if (live) { Awaken(); }
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) { return default(T); }
            T found = GetComponent<T>();
            if (found != null) { return found; }
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) { return found; }
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.live && g.name == name);
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(g => g.live && g.tag == tag);
        }

        // Calls the named method on every script of the object; one that returns IEnumerator runs
        // as a coroutine.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = Engine.FindMethod(b.GetType(), methodName, value == null ? 0 : 1);
                if (m == null) { continue; }
                received = true;
                object[] args = value == null ? null : new[] { Convert.ChangeType(value, m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
                if (m.Invoke(b, args) is IEnumerator routine) { b.StartCoroutine(routine); }
            }
            if (!received) { Debug.LogError("SendMessage " + methodName + " has no receiver!"); }
        }

        // Copies the object with its scripts' field values and its children; the copy of a root
        // wakes as soon as it is active in the scene.
        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            copy.transform.parent = parent;
            foreach (Component c in components.Skip(1))
            {
                Component cc = c.Copy();
                cc.gameObject = copy;
                copy.components.Add(cc);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copy.transform);
            }
            if (parent == null && copy.live) { copy.Awaken(); }
            return copy;
        }

        internal void DestroyTree()
        {
            foreach (Transform child in transform.children.ToList()) { child.gameObject.DestroyTree(); }
            transform.parent = null;
            destroyed = true;
            foreach (Component c in components) { c.destroyed = true; }
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        internal Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            if (copy is MonoBehaviour b) { b.awoken = false; b.started = false; }
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            co.Step();
            if (!co.done) { Engine.coroutines.Add(co); }
            return co;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        // Runs until the next yield: null or a WWW waits a frame, WaitForSeconds waits scaled time,
        // and a yielded IEnumerator runs inside this one.
        internal void Step()
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
                if (top.Current is WaitForSeconds wait) { resumeAt = Engine.time + wait.seconds; }
                return;
            }
            done = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// A plain field in this stub that does not follow the parent, unlike Unity, where position
        /// is in world space and moving a parent moves its children.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) { parentTransform.children.Remove(this); }
                parentTransform = value;
                if (value != null) { value.children.Add(this); }
            }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only a direct child with that exact name is found here; Unity's Transform.Find also
        /// takes a path such as "a/b".
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) { return; }
            List<Transform> siblings = parentTransform.children;
            siblings.Remove(this);
            siblings.Insert(Math.Clamp(index, 0, siblings.Count), this);
        }

        // Turns the object so that its forward axis (z) points at the target.
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d.sqrMagnitude == 0) { return; }
            float yaw = MathF.Atan2(d.x, d.z) * 180f / MathF.PI;
            float pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * 180f / MathF.PI;
            rotation = Quaternion.Euler(pitch, yaw, 0);
        }
    }

    public class RectTransform : Transform { }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Engine.objects.Where(g => g.live && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        // No projection is drawn here: a screen point is taken as the world point.
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Animation : Behaviour
    {
        public string playing { get; private set; }
        // How many times Play was called.
        public int plays { get; private set; }
        /// <summary>
        /// Always returns true here; Unity's Animation.Play returns false when no clip of that name
        /// exists.
        /// </summary>
        public bool Play(string animation) { playing = animation; plays++; return true; }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public string playing { get; private set; }
        public void Play(string stateName) { playing = stateName; }
    }

    public class ScriptableObject : Object { }

    public class Texture : Object { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        // Moves from a toward b in a straight line, t held in [0, 1].
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
        // Equal when they turn the same way, as Unity compares them.
        public static bool operator ==(Quaternion a, Quaternion b) { return MathF.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.999999f; }
        public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
        public override bool Equals(object other) { return other is Quaternion q && this == q; }
        public override int GetHashCode() { return 0; }

        // Degrees, applied about z, then x, then y, as Unity does.
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        }
        private static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            float h = degrees * MathF.PI / 360f, s = MathF.Sin(h);
            return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(h));
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
    }

    public static class Random
    {
        private static System.Random source = new System.Random();
        public static void InitState(int seed) { source = new System.Random(seed); }
        // The top is excluded for ints; min comes back when the span is empty.
        public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
        /// <summary>
        /// The top is never returned here, as NextDouble stays below 1, while Unity's float Range
        /// can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static event Action quitting;
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            quitting?.Invoke();
        }
        /// <summary>
        /// Only writes the URL to the console; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    // Sends nothing over the network: the leaderboard's server is not here. It writes the URL it
    // was asked for and is done at once, with no error.
    public class WWW
    {
        public WWW(string url) { Console.WriteLine("WWW " + url); }
        public string error { get { return null; } }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
    }
}
