// Stand-in for the Unity engine (UnityEngine): the types and members the scripts call, keeping the
// documented behaviour they rely on (Find, messages, Start/Update/OnGUI order, coroutines, deferred
// Destroy, Instantiate). Nothing is rendered; EngineHost runs the frames for the console host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o) { return o == null ? IsNull(this) : ReferenceEquals(this, o); }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        /// <summary>Takes effect at the end of the frame; until then the object is still found.</summary>
        public static void Destroy(Object obj)
        {
            // This stub queues only a GameObject; destroying a component such as a MonoBehaviour
            // does nothing. Unity instead removes that component at the end of the frame.
            if (obj is GameObject go && !EngineHost.destroyQueue.Contains(go))
                EngineHost.destroyQueue.Add(go);
        }

        /// <summary>Clones the whole hierarchy with its components and their field values.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned here: any other original reaches Clone as null and
            // throws NullReferenceException. Unity instead clones the component's GameObject and
            // returns the copied component.
            GameObject clone = GameObject.Clone(original as GameObject, null);
            clone.name = original.name + "(Clone)";
            return clone as T;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineHost.SceneObjects(true))
                foreach (Component c in go.components)
                    if (c is T t)
                        return t;
            return null;
        }

        internal object CloneFields() { return MemberwiseClone(); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;

        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, true) { }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (inScene)
                EngineHost.roots.Add(transform);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the flag changes; no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        /// <summary>Only objects active in the hierarchy are found.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.SceneObjects(true))
                if (go.name == name)
                    return go;
            return null;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return null;
        }

        public T GetComponentInChildren<T>() where T : class
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>The object itself first, then its active children depth-first in child order.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive) where T : class
        {
            foreach (Component c in components)
                if (c is T t)
                    found.Add(t);
            foreach (Transform child in transform.children)
                if (includeInactive || child.gameObject.activeSelf)
                    child.gameObject.Collect(found, includeInactive);
        }

        public T AddComponent<T>() where T : Component
        {
            Type type = typeof(T);
            T c = (T)(type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type));
            Attach(c);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                EngineHost.behaviours.Add(mb);
                // Awake runs at once even when the object is inactive, including inactive objects
                // built by Instantiate. Unity waits until the GameObject is first activated.
                EngineHost.Invoke(mb, "Awake", null, false);
            }
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject go = new GameObject(source.name, parent == null);
            go.active = source.active;
            if (parent != null)
                go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                // A shallow copy: fields that point at objects inside the copied hierarchy still
                // point at the original's objects. Unity remaps such references to the new copies.
                Component copy = (Component)c.CloneFields();
                if (copy is MonoBehaviour mb)
                    mb.started = false;
                go.Attach(copy);
            }
            foreach (Transform child in source.transform.children.ToList())
                Clone(child.gameObject, go.transform);
            return go;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver, false); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver, true); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value, options, true); }

        public void SendMessageUpwards(string methodName)
        {
            bool taken = false;
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy)
                    taken |= t.gameObject.Deliver(methodName, null, false);
            if (!taken)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        void SendMessage(string methodName, object value, SendMessageOptions options, bool hasValue)
        {
            if (!activeInHierarchy)
                return;
            if (!Deliver(methodName, value, hasValue) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Calls the method, whatever its access, on every MonoBehaviour of the object.</summary>
        bool Deliver(string methodName, object value, bool hasValue)
        {
            bool taken = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                taken |= EngineHost.Invoke(mb, methodName, value, hasValue);
            return taken;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            // Setting the parent leaves localPosition and localScale as they are. Unity's parent
            // setter keeps the world position, rotation and scale and changes the local values.
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                else
                    EngineHost.roots.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                else
                    EngineHost.roots.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            EngineHost.StartCoroutine(this, routine);
            return new Coroutine();
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = EngineHost.FindMethod(GetType(), methodName, false);
            EngineHost.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
            return new Coroutine();
        }

        /// <summary>Stops the coroutines that this behaviour started under that method name.</summary>
        public void StopCoroutine(string methodName)
        {
            EngineHost.StopCoroutine(this, methodName);
        }
    }

    /// <summary>
    /// The host's entry to the engine: it runs frames, clicks, reads the scene and builds the level
    /// that Application.LoadLevel asks for.
    /// </summary>
    public static class EngineHost
    {
        internal static List<Transform> roots = new List<Transform>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<GameObject> destroyQueue = new List<GameObject>();
        static List<Routine> routines = new List<Routine>();
        static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static string levelToLoad;
        internal static Vector2? click;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public float resumeAt;
            public int resumeFrame;
        }

        /// <summary>Builds the named scene after Application.LoadLevel has cleared the old one.</summary>
        public static Action<string> LevelLoader { get; set; }

        public static bool QuitRequested { get; internal set; }

        /// <summary>The scripts' exceptions since the last Reset; each is also logged.</summary>
        public static List<Exception> Exceptions { get; } = new List<Exception>();

        static void Logged(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e);
        }

        /// <summary>Every object of the scene in scene order (depth-first from the roots).</summary>
        public static IEnumerable<GameObject> SceneObjects(bool activeOnly)
        {
            foreach (Transform root in roots.ToList())
                foreach (GameObject go in Walk(root, activeOnly))
                    yield return go;
        }

        static IEnumerable<GameObject> Walk(Transform t, bool activeOnly)
        {
            if (activeOnly && !t.gameObject.activeSelf)
                yield break;
            yield return t.gameObject;
            foreach (Transform child in t.children.ToList())
                foreach (GameObject go in Walk(child, activeOnly))
                    yield return go;
        }

        /// <summary>An empty scene, time 0, no quit asked.</summary>
        public static void Reset()
        {
            ClearScene();
            Time.time = 0f;
            frame = 0;
            QuitRequested = false;
            Exceptions.Clear();
            levelToLoad = null;
            click = null;
        }

        static void ClearScene()
        {
            foreach (GameObject go in SceneObjects(false).ToList())
                go.destroyed = true;
            roots.Clear();
            behaviours.Clear();
            routines.Clear();
            destroyQueue.Clear();
        }

        internal static void LoadLevel(string name) { levelToLoad = name; }

        /// <summary>A mouse click at a screen point, seen by GUI.Button in the next frame.</summary>
        public static void Click(float x, float y) { click = new Vector2(x, y); }

        /// <summary>
        /// One frame of the given length: pending Starts, Updates, OnGUI, coroutines, then the
        /// end-of-frame destroys and a level load.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.started || !mb.gameObject.activeInHierarchy || !mb.enabled)
                    continue;
                mb.started = true;
                Invoke(mb, "Start", null, false);
            }
            foreach (MonoBehaviour mb in Live())
                if (mb.started && mb.gameObject.activeInHierarchy && mb.enabled)
                    Invoke(mb, "Update", null, false);
            foreach (MonoBehaviour mb in Live())
                if (mb.started && mb.gameObject.activeInHierarchy && mb.enabled)
                    Invoke(mb, "OnGUI", null, false);
            click = null;
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (routines.Contains(r) && frame >= r.resumeFrame && Time.time >= r.resumeAt)
                    Step(r);
            }
            foreach (GameObject go in destroyQueue.ToList())
                DestroyNow(go);
            destroyQueue.Clear();
            if (levelToLoad != null)
            {
                string name = levelToLoad;
                levelToLoad = null;
                ClearScene();
                if (LevelLoader != null)
                    LevelLoader(name);
            }
        }

        static List<MonoBehaviour> Live() { return behaviours.Where(mb => !mb.destroyed).ToList(); }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
                return;
            // No OnDestroy is called on the destroyed behaviours, unlike Unity.
            go.transform.parent?.children.Remove(go.transform);
            roots.Remove(go.transform);
            foreach (GameObject g in Walk(go.transform, false).ToList())
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                    c.destroyed = true;
            }
            behaviours.RemoveAll(mb => mb.destroyed);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name = null)
        {
            Routine r = new Routine { owner = owner, name = name };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
        }

        internal static void StopCoroutine(MonoBehaviour owner, string name)
        {
            routines.RemoveAll(r => r.owner == owner && r.name == name);
        }

        /// <summary>
        /// Runs to the next yield: WaitForSeconds waits in game time, anything else a frame. A
        /// coroutine that throws is logged and ends.
        /// </summary>
        static void Step(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Logged(e);
                    break;
                }
                if (!more)
                {
                    r.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                // Any other yielded value, including a Coroutine returned by StartCoroutine, waits
                // just one frame. In Unity, yielding a Coroutine waits until that coroutine ends.
                r.resumeFrame = frame + 1;
                r.resumeAt = top.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
                return;
            }
            routines.Remove(r);
        }

        internal static MethodInfo FindMethod(Type type, string name, bool withValue)
        {
            if (methods.TryGetValue((type, name, withValue), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == (withValue ? 1 : 0)) ?? candidates.FirstOrDefault();
            }
            methods[(type, name, withValue)] = found;
            return found;
        }

        /// <summary>Calls a method by name; one that returns IEnumerator starts as a coroutine.</summary>
        internal static bool Invoke(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, hasValue);
            if (m == null)
                return false;
            object result;
            try
            {
                result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                Logged(e.InnerException);
                return true;
            }
            if (result is IEnumerator routine)
                mb.StartCoroutine(routine);
            return true;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

        public static bool operator ==(Color a, Color b) { return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a; }
        public static bool operator !=(Color a, Color b) { return !(a == b); }
        public override bool Equals(object o) { return o is Color c && this == c; }
        public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", r, g, b, a);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    public class GUIStyle { }

    public static class GUI
    {
        /// <summary>True in the frame in which the host's click falls inside the rect.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            // Text and style are ignored in this stub. The button is true for the whole frame of
            // the host's click, with no press and release, whereas Unity reports it on the mouse
            // release over the button.
            return EngineHost.click.HasValue && position.Contains(EngineHost.click.Value);
        }
    }

    public class Material : Object { }

    public class Camera : Behaviour { }

    public class BoxCollider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1366 by 768 in this stub, unlike Unity, which reports the current window size.
        /// </summary>
        public static int width { get { return 1366; } }
        public static int height { get { return 768; } }
        public static bool fullScreen { get; set; } = true;
    }

    public class Display
    {
        public static Display main { get; } = new Display();
        public int systemWidth { get { return Screen.width; } }
        public int systemHeight { get { return Screen.height; } }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        /// <summary>
        /// Only sets QuitRequested for the host, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit() { EngineHost.QuitRequested = true; }

        public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }
    }

    /// <summary>
    /// Kept in memory; when PLAYERPREFS names a file they are read from it at the first use and
    /// written back on each Set, as key=value lines.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FileName { get { return Environment.GetEnvironmentVariable("PLAYERPREFS"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (!string.IsNullOrEmpty(FileName) && File.Exists(FileName))
                        foreach (string line in File.ReadAllLines(FileName))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0)
                                values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                        }
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // The file is rewritten on every Set in this stub, whereas Unity writes to disk on
            // PlayerPrefs.Save or on quit.
            if (!string.IsNullOrEmpty(FileName))
                File.WriteAllLines(FileName, values.Select(kv => kv.Key + "=" + kv.Value));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(FileName))
                File.WriteAllText(FileName, "");
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }

        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }

        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
