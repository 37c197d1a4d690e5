// Stand-in for the Unity engine, part two: the player loop that the start and the tests drive
// (Engine, not a Unity class), Resources read from JSON files, PlayerPrefs kept in a JSON file,
// and SceneManager, which builds a scene through the builder that the start registered for it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static float time;

        // One frame: Start for the scripts that have not started, Update on the enabled scripts of
        // active objects, then the coroutines that are due.
        public static void Frame()
        {
            // Every frame lasts exactly 1/60 s scaled by timeScale, so runs repeat exactly; Unity
            // measures deltaTime from real elapsed time.
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            List<MonoBehaviour> scripts = objects.Where(g => g.live).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in scripts)
            {
                if (!b.started && Running(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in scripts)
            {
                if (b.started && Running(b)) { Call(b, "Update"); }
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.owner.destroyed) { co.done = true; }
                else if (time >= co.resumeAt) { co.Step(); }
                if (co.done) { coroutines.Remove(co); }
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) { Frame(); }
        }

        // Clears every object, kept ones too, as a fresh start of the game.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) { g.DestroyTree(); }
            coroutines.Clear();
            time = 0;
            Time.timeScale = 1;
        }

        internal static void UnloadScene()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) { g.DestroyTree(); }
        }

        private static bool Running(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.live;
        }

        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // Looked up once for each script type, as Awake, Start and Update are called every frame.
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) { return found; }
            MethodInfo m = null;
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
            }
            methods[(type, name, parameters)] = m;
            return m;
        }

        internal static void Call(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name, 0);
            if (m == null) { return; }
            try
            {
                if (m.Invoke(b, null) is IEnumerator routine) { b.StartCoroutine(routine); }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return f;
                }
            }
        }

        // Unity's defaults for what it serializes: strings start as "" and [Serializable] classes as
        // new instances.
        internal static void SetDefaults(object target)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute)) || f.GetValue(target) != null) { continue; }
                Type t = f.FieldType;
                if (t == typeof(string)) { f.SetValue(target, ""); }
                else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && !t.IsArray
                    && !t.IsGenericType && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
                {
                    object value = Activator.CreateInstance(t, true);
                    SetDefaults(value);
                    f.SetValue(target, value);
                }
            }
        }

        internal static void Populate(object target, JsonElement json)
        {
            foreach (JsonProperty p in json.EnumerateObject())
            {
                FieldInfo f = Fields(target.GetType()).FirstOrDefault(x => x.Name == p.Name)
                    ?? throw new MissingFieldException(target.GetType().Name, p.Name);
                f.SetValue(target, Read(p.Value, f.FieldType));
            }
        }

        private static object Read(JsonElement json, Type type)
        {
            if (type == typeof(string)) { return json.GetString(); }
            if (type == typeof(int)) { return json.GetInt32(); }
            if (type == typeof(float)) { return json.GetSingle(); }
            if (type == typeof(bool)) { return json.GetBoolean(); }
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                JsonElement[] items = json.EnumerateArray().ToArray();
                Array array = Array.CreateInstance(element, items.Length);
                for (int i = 0; i < items.Length; i++) { array.SetValue(Read(items[i], element), i); }
                return array;
            }
            object value = Activator.CreateInstance(type, true);
            SetDefaults(value);
            Populate(value, json);
            return value;
        }

        internal static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).FirstOrDefault(t => t != null)
                ?? throw new TypeLoadException("No script named " + name);
        }
    }

    // Assets are JSON files under Resources/ beside the program, named as the asset: a prefab is
    // {"components": {"Script": {fields}, ...}}; a ScriptableObject is its fields.
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue(path, out Object asset)) { return asset; }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) { return null; }
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                JsonElement json = doc.RootElement;
                if (json.TryGetProperty("components", out JsonElement components))
                {
                    var prefab = new GameObject(Path.GetFileName(path), true);
                    foreach (JsonProperty c in components.EnumerateObject())
                    {
                        Engine.Populate(prefab.AddComponent(Engine.FindType(c.Name)), c.Value);
                    }
                    asset = prefab;
                }
                else
                {
                    asset = (Object)Activator.CreateInstance(type);
                    Engine.SetDefaults(asset);
                    Engine.Populate(asset, json);
                    Engine.FindMethod(type, "OnEnable", 0)?.Invoke(asset, null);
                    asset.name = Path.GetFileName(path);
                }
            }
            loaded[path] = asset;
            return asset;
        }

        /// <summary>
        /// Does nothing here and loaded assets stay cached; Unity's version frees assets that
        /// nothing references and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    // Kept in the JSON file that PLAYERPREFS_FILE names, or PlayerPrefs.json in the working folder.
    public static class PlayerPrefs
    {
        private static Dictionary<string, JsonElement> values;

        private static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.json"; }
        }
        private static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }
        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        }
        /// <summary>
        /// Set values live in memory until Save writes the file; Unity also writes them when the
        /// application quits, which this stub never does.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = JsonSerializer.SerializeToElement(value); }
        public static void SetInt(string key, int value) { Values[key] = JsonSerializer.SerializeToElement(value); }
        public static void DeleteAll() { values = new Dictionary<string, JsonElement>(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static Scene active;

        // Not Unity's: the start registers how each scene is built, in place of a scene file.
        public static void Register(string name, Action build) { builders[name] = build; }

        public static Scene GetActiveScene() { return active; }

        /// <summary>
        /// The old scene is cleared and the new one built before this returns, whereas Unity
        /// finishes LoadScene in the next frame; an unregistered name throws here, where Unity logs
        /// the message as an error.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!builders.TryGetValue(sceneName, out Action build))
            {
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            }
            Engine.UnloadScene();
            active = new Scene { name = sceneName };
            build();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    /// <summary>
    /// Has no onClick event here, unlike Unity's Button; the start presses buttons by sending a
    /// message to their object.
    /// </summary>
    public class Button : Behaviour { }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }
}
