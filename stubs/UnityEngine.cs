// Stand-in for the Unity engine: a plain replacement of just the parts that src/ calls, plus Engine,
// a small frame loop that plays the host's part (scenes, Awake/Start/Update, Invoke, Destroy, the
// mouse and keys). It renders nothing; objects are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj) { Engine.destroys.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only sets the flag; in Unity a first activation calls the scripts' Awake at once, while
        /// here Awake waits for the next Engine.Frame.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            foreach (RequireComponent required in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.type.IsInstanceOfType))
                    Add((Component)Activator.CreateInstance(required.type));
            // Unity calls Awake during AddComponent on an active object; this stub leaves it to
            // the next Frame.
            return (T)Add(new T());
        }

        Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // Adds parent positions only, ignoring parent scale and rotation, which Unity's
            // position takes into account.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        // Keeps the local position, as Unity's SetParent(newParent, false) does.
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.time + time));
        }
    }

    public class BoxCollider : Behaviour
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.localScale;
                // Uses the object's own localScale and no rotation, where Unity's world bounds use
                // the world scale and rotation.
                return new Bounds(transform.position, new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z));
            }
        }
    }

    public class MeshRenderer : Behaviour { }
    public class Animator : Behaviour { }
    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Plays nothing; Unity's Play starts the clip.
        /// </summary>
        public void Play() { }
    }

    public class Camera
    {
        public static Camera main { get; } = new Camera();
        // The screen is the world seen one to one.
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public bool Intersects(Bounds other)
        {
            return Math.Abs(center.x - other.center.x) <= (size.x + other.size.x) / 2
                && Math.Abs(center.y - other.center.y) <= (size.y + other.size.y) / 2
                && Math.Abs(center.z - other.center.z) <= (size.z + other.size.z) / 2;
        }
    }

    /// <summary>
    /// Only two codes, where Unity's KeyCode names every key.
    /// </summary>
    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) { return key == Engine.key; }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.LoadScene(Engine.scenes.FindIndex(s => s.name == name)); }
        /// <summary>
        /// Prints the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }
        /// <summary>
        /// Sets Engine.quitting for Program's loop instead of closing the application as Unity does
        /// in a build.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quitting = true;
        }
    }

    // Kept in a plain file of key=value lines, so a second start remembers.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> Read()
        {
            return File.Exists(Engine.prefsFile)
                ? File.ReadAllLines(Engine.prefsFile).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1])
                : new Dictionary<string, string>();
        }

        public static int GetInt(string key) { return Read().TryGetValue(key, out string value) ? int.Parse(value) : 0; }

        /// <summary>
        /// Writes the file on each call, where Unity holds changes in memory until PlayerPrefs.Save
        /// or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString();
            File.WriteAllLines(Engine.prefsFile, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    /// <summary>
    /// The host's part: scenes registered in build order, one frame of 1/60 s at a time, and the
    /// player's mouse and keys.
    /// </summary>
    public static class Engine
    {
        public const float frameTime = 1f / 60;
        internal static double time;
        public static bool quitting;
        public static string prefsFile = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Object> destroys = new List<Object>();
        internal static KeyCode key;
        static int pendingScene = -1;
        static GameObject held;

        public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int index) { pendingScene = index; }

        public static GameObject Find(string name) { return objects.FirstOrDefault(o => o.name == name); }

        public static void Frame()
        {
            time += frameTime;
            List<MonoBehaviour> all = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in all.Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToList())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in all.Where(b => b.awoken && !b.started && Live(b)).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in all.Where(b => b.started).ToList())
                if (Live(b))
                    Call(b, "Update");
            foreach (var invoke in invokes.Where(i => i.due <= time + 1e-6).ToList())
            {
                invokes.Remove(invoke);
                if (Live(invoke.behaviour))
                    Call(invoke.behaviour, invoke.method);
            }
            foreach (Object o in destroys.ToList())
                Remove(o);
            destroys.Clear();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                foreach (GameObject o in objects.Where(o => !Root(o).kept).ToList())
                    Remove(o);
                Console.WriteLine("LoadScene " + scenes[index].name);
                scenes[index].build();
            }
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frameTime); i++)
                Frame();
        }

        public static void Key(KeyCode pressed)
        {
            key = pressed;
            Frame();
            key = KeyCode.None;
        }

        // The mouse reaches an object only while it is active and its BoxCollider enabled.
        public static void Press(GameObject target)
        {
            held = target;
            Input.mousePosition = target.transform.position;
            Mouse("OnMouseDown");
            Frame();
        }

        public static void Drag(float x, float y, int frames)
        {
            Vector3 from = Input.mousePosition;
            for (int i = 1; i <= frames; i++)
            {
                Input.mousePosition = new Vector3(from.x + (x - from.x) * i / frames, from.y + (y - from.y) * i / frames, 0);
                Mouse("OnMouseDrag");
                Frame();
            }
        }

        public static void Release()
        {
            Mouse("OnMouseUp");
            held = null;
            Frame();
        }

        static void Mouse(string message)
        {
            if (held != null && held.activeInHierarchy && held.GetComponent<BoxCollider>() is BoxCollider c && c.enabled)
                Send(held, message);
        }

        internal static void Send(GameObject target, string method)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
                Call(b, method);
        }

        static void Call(MonoBehaviour b, string method)
        {
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(b, null);
                    return;
                }
            }
        }

        static bool Live(Behaviour b) { return b != null && b.enabled && b.gameObject.activeInHierarchy; }

        static GameObject Root(GameObject o) { return o.transform.parent == null ? o : Root(o.transform.parent.gameObject); }

        internal static void Remove(Object o)
        {
            o.destroyed = true;
            if (o is Component c)
                c.gameObject.components.Remove(c);
            else if (o is GameObject go && objects.Remove(go))
            {
                foreach (Component component in go.components)
                    component.destroyed = true;
                for (int i = go.transform.childCount - 1; i >= 0; i--)
                    Remove(go.transform.GetChild(i).gameObject);
                go.transform.SetParent(null);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) { Console.WriteLine("Analytics.CustomEvent " + customEventName); }
    }
}

// DressUp imports it; nothing in it is called.
namespace UnityEngine.UI
{
}
