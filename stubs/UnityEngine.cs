// Stand-in for the Unity engine (UnityEngine): the object tree, script life, frames, scene loading,
// input, PlayerPrefs and Resources, only as far as the scripts call them. Not the engine: a host
// (example/) registers the scenes and runs the frames through Engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in the engine, a destroyed object equals null and tests false.
        public static bool operator ==(Object a, Object b) { return Alive(a) ? (object)a == (object)b : !Alive(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Only the name here; Unity's ToString adds the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }
        public static T Instantiate<T>(T original) where T : Object { return Engine.Instantiate(original); }
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            transform = (Transform)Engine.Attach(this, types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
            foreach (Type type in types.Where(t => t != typeof(RectTransform)))
                Engine.Attach(this, (Component)Activator.CreateInstance(type));
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            // Turning an object on only runs pending Awake calls; OnEnable, OnDisable and
            // OnDestroy are never called here, though Unity sends them.
            active = value;
            if (value) foreach (Component c in GetComponentsInChildren<Component>(false)) Engine.TryAwake(c);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public GameObject gameObject { get { return this; } }
        public T AddComponent<T>() where T : Component { return (T)Engine.Attach(this, Activator.CreateInstance<T>()); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public void SendMessage(string methodName)
        {
            // Only parameterless methods are called and a missing receiver is skipped silently,
            // whereas Unity's default requires a receiver and logs an error.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) Engine.Call(script, methodName);
        }

        /// <summary>
        /// Matches the name only; Unity's GameObject.Find also follows a path with slashes.
        /// </summary>
        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component { public bool enabled = true; }
    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Adds the parent's position only, ignoring its rotation and scale, which Unity's
            // world position applies.
            get { return parent ? parent.position + localPosition : localPosition; }
            set { localPosition = parent ? value - parent.position : value; }
        }

        public Quaternion rotation
        {
            get { return parent ? parent.rotation * localRotation : localRotation; }
            set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Direct children by name only; Unity's Transform.Find also follows a path with slashes.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (parent) parent.children.Remove(this);
            parent = newParent;
            if (newParent) newParent.children.Add(this);
            // Keeps only the world position; Unity also keeps world rotation and scale when
            // worldPositionStays is true.
            if (worldPositionStays) position = world;
        }

        public void SetSiblingIndex(int index)
        {
            if (parent)
            {
                parent.children.Remove(this);
                parent.children.Insert(Math.Min(index, parent.childCount), this);
                return;
            }
            List<GameObject> roots = Engine.objects.Where(g => !g.transform.parent && g != gameObject).ToList();
            Engine.objects.Remove(gameObject);
            Engine.objects.Insert(index < roots.Count ? Engine.objects.IndexOf(roots[index]) : Engine.objects.Count, gameObject);
        }
    }

    public class RectTransform : Transform { public Vector2 sizeDelta; }

    /// <summary>
    /// The host's side of the engine: the frame loop, scene loading, Awake and Destroy.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static List<Component> building;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy).ToList(); }

        /// <summary>
        /// One frame: Start where due, Update, LateUpdate, then destroys and a pending scene load.
        /// </summary>
        public static void RunFrame()
        {
            Time.time += Time.deltaTime;
            foreach (Behaviour b in Scripts().Where(s => !s.started)) { b.started = true; Call(b, "Start"); }
            foreach (Behaviour b in Scripts().Where(s => s.started)) if (b.enabled) Call(b, "Update");
            foreach (Behaviour b in Scripts().Where(s => s.started)) if (b.enabled) Call(b, "LateUpdate");
            Input.touches.Clear();
            Input.keysDown.Clear();
            Flush();
            string scene = SceneManager.pending;
            if (scene == null) return;
            SceneManager.pending = null;
            objects.ToList().ForEach(Kill);
            SceneManager.active = new Scene { name = scene };
            Build(SceneManager.builders[scene]);
            Flush();
        }

        static List<Behaviour> Scripts() { return Live().SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.enabled).ToList(); }

        /// <summary>
        /// Calls a script's own method by name, private ones too; an exception is printed.
        /// </summary>
        internal static void Call(Component script, string method)
        {
            var key = (script.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo info))
                methods[key] = info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try { info?.Invoke(script, null); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }

        internal static Component Attach(GameObject g, Component c)
        {
            c.gameObject = g;
            g.components.Add(c);
            if (building != null) building.Add(c); else TryAwake(c);
            return c;
        }

        internal static void TryAwake(Component c)
        {
            if (building != null || c.awoken || !(c is Behaviour) || !c.gameObject.activeInHierarchy) return;
            c.awoken = true;
            Call(c, "Awake");
        }

        /// <summary>
        /// Runs a scene builder; Awake comes after the whole scene is built, in creation order.
        /// </summary>
        static void Build(Action build)
        {
            if (building != null) { build(); return; }
            building = new List<Component>();
            build();
            List<Component> built = building;
            building = null;
            built.ForEach(TryAwake);
        }

        static void Flush()
        {
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (o is GameObject g) Kill(g);
                else if (o is Component c) c.gameObject.components.Remove(c);
                o.destroyed = true;
            }
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            g.transform.SetParent(null);
            g.transform.children.Select(t => t.gameObject).ToList().ForEach(Kill);
            g.components.ForEach(c => c.destroyed = true);
            g.destroyed = true;
            objects.Remove(g);
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Build(() =>
            {
                Copy(source, null, map).name = source.name + "(Clone)";
                // Only Behaviour components get fields copied, and every instance field is copied,
                // private ones too; Unity copies the serialized fields of every component.
                foreach (var pair in map.Where(p => p.Key is Behaviour)) CopyFields(pair.Key, pair.Value, map);
            });
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.SetActive(source.activeSelf);
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = Attach(copy, (Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        // References inside the copied tree point at the copies; each event gets its own listener list.
        static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(source);
                    if (value is Object o && map.ContainsKey(o)) value = map[o];
                    if (value is Events.UnityEvent e) value = e.Clone();
                    f.SetValue(copy, value);
                }
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        /// <summary>
        /// Exact comparison here; Unity's == treats nearly equal vectors as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }
        /// <summary>
        /// Prints full floats; Unity rounds each component to a fixed number of decimals.
        /// </summary>
        public override string ToString() { return FormattableString.Invariant($"({x}, {y}, {z})"); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // The engine's order: z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z) { return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z); }

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            float half = degrees * MathF.PI / 360, s = MathF.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public override string ToString() { return FormattableString.Invariant($"RGBA({r}, {g}, {b}, {a})"); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }

    public class Sprite : Object { }
    public class Texture : Object { }
    public class Material : Object { }
    public class Canvas : Behaviour { }
    public class CanvasGroup : Component { }
    /// <summary>
    /// Renderer and Collider are Behaviours here, so GetComponentsInChildren&lt;Behaviour&gt;
    /// returns them; in Unity both derive from Component.
    /// </summary>
    public class Renderer : Behaviour { }
    public class Collider : Behaviour { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first live Camera of any tag; Unity returns the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/30 s per frame; in Unity it is the measured duration of the last frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 30; } }
        public static float time { get; internal set; }
    }

    public class AnimationEvent { public float time; public string functionName; }

    public class AnimationClip : Object
    {
        public float length;
        public bool loop;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    /// <summary>
    /// Plays the clips the scene adds; at an event's time it calls the named method on the object's scripts.
    /// </summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        AnimationClip clip;
        float clipTime;

        public void AddClip(AnimationClip newClip, string newName) { newClip.name = newName; clips[newName] = newClip; }
        public bool isPlaying { get { return clip != null; } }
        public bool IsPlaying(string name) { return clip != null && clip.name == name; }
        /// <summary>
        /// An unknown name throws KeyNotFoundException here, where Unity's Play returns false.
        /// </summary>
        public bool Play(string name) { clip = clips[name]; clipTime = 0; return true; }

        void Update()
        {
            if (clip == null) return;
            AnimationClip playing = clip;
            float from = clipTime;
            clipTime += Time.deltaTime;
            foreach (AnimationEvent e in playing.events.Where(e => e.time > from && e.time <= clipTime))
                gameObject.SendMessage(e.functionName);
            if (clip == playing && clipTime >= playing.length)
            {
                if (playing.loop) clipTime -= playing.length; else clip = null;
            }
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public TouchPhase phase; public Vector2 position; }
    public enum KeyCode { None, Escape }

    /// <summary>
    /// Touches and keys are set by the host for one frame.
    /// </summary>
    public static class Input
    {
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here so the host can pick the screen; in Unity Screen.width and height are
        /// read-only.
        /// </summary>
        public static int width, height;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Settable here; in Unity Application.platform and internetReachability are read-only.
        /// </summary>
        public static RuntimePlatform platform;
        public static NetworkReachability internetReachability;
    }

    /// <summary>
    /// Keys live in a file, one key=value a line, so they outlive a run.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, string> Load()
        {
            return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        static void Save(Dictionary<string, string> prefs) { File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value)); }

        public static bool HasKey(string key) { return Load().ContainsKey(key); }
        /// <summary>
        /// Each change rewrites the file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        public static void SetString(string key, string value) { var prefs = Load(); prefs[key] = value; Save(prefs); }
        public static void DeleteKey(string key) { var prefs = Load(); prefs.Remove(key); Save(prefs); }
    }

    /// <summary>
    /// Loads from the Resources folder beside the program: an object named after the file, or null.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Path.GetFileName(path);
            // Any file with that base name counts and the object holds only its name; Unity
            // returns null when the asset is not a T.
            return Directory.Exists(dir) && Directory.GetFiles(dir, file + ".*").Length > 0 ? new T { name = file } : null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    /// <summary>
    /// The host registers a builder per scene name; a load happens at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pending;
        internal static Scene active;

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName) { pending = sceneName; }
        /// <summary>
        /// The same as LoadScene here and returns nothing; Unity's loads in the background and
        /// returns an AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) { pending = sceneName; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { listeners.ToList().ForEach(l => l()); }

        internal UnityEvent Clone()
        {
            var copy = (UnityEvent)MemberwiseClone();
            copy.listeners = new List<UnityAction>(listeners);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; public Color color = Color.white; }
    public class Image : Behaviour { public Sprite sprite; }
    /// <summary>
    /// Setting value fires nothing here; Unity's Slider.value setter invokes onValueChanged.
    /// </summary>
    public class Slider : Behaviour { public float value; }
    public class GridLayoutGroup : Behaviour { public Vector2 cellSize; public int constraintCount; }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public class ButtonClickedEvent : Events.UnityEvent { }
    }
}

namespace UnityEngine.Video
{
}
