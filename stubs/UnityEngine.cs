// Stand-in for the Unity engine (UnityEngine): not this project's code. A plain host that runs the
// game's scripts as the Unity player would: the hierarchy, the lifecycle messages, frames,
// coroutines, InvokeRepeating and SendMessage; PlayerPrefs kept in memory; blank sprites and clips;
// the Android bridge writes each call to the log instead of reaching a device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy)
                Enable();
            else if (wasActive && !value)
            {
                // No OnDisable is sent here, unlike Unity, which calls OnDisable on each script
                // that leaves the active hierarchy.
                foreach (var behaviour in Engine.Objects.Where(o => !o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>())
                    behaviour.enabledNow = false;
                Engine.Routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
            }
        }

        // Awake (first time only) then OnEnable on each component, parent before children.
        private void Enable()
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.Wake();
            for (int i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i).gameObject;
                if (child.activeSelf)
                    child.Enable();
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default;
            var own = GetComponent<T>();
            for (int i = 0; own == null && i < transform.childCount; i++)
                own = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            return own;
        }

        public T AddComponent<T>() where T : Component
        {
            var component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
                behaviour.Wake();
            return component;
        }

        public static GameObject Find(string name)
        {
            // Only a plain name matches here, unlike Unity, where a name containing '/' is read as
            // a path through the hierarchy.
            return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            // A message that no script answers is dropped silently, unlike Unity, whose default
            // SendMessage logs an error when there is no receiver.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                Engine.Send(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            // The local position is kept as it was, unlike Unity, whose SetParent by default keeps
            // the world position and recomputes the local one.
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform Find(string childName)
        {
            // Only direct children matched by exact name, unlike Unity, which also accepts a path
            // such as "a/b".
            return children.FirstOrDefault(c => c.name == childName);
        }

        public void Rotate(Vector3 euler)
        {
            // Angles are added without wrapping, unlike Unity, which reports eulerAngles in the
            // range 0 to 360.
            eulerAngles = eulerAngles + euler;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledNow, started;

        // Once for each activation, even when a parent's activation reaches an object a script has
        // already activated.
        internal void Wake()
        {
            if (enabledNow)
                return;
            enabledNow = true;
            if (!awoken)
            {
                awoken = true;
                Engine.Send(this, "Awake");
            }
            Engine.Send(this, "OnEnable");
        }

        public void StartCoroutine(IEnumerator routine)
        {
            // The coroutine starts even on an inactive object, unlike Unity, which refuses to
            // start it and logs an error.
            var running = new Engine.Routine { owner = this, routine = routine };
            Engine.Routines.Add(running);
            Engine.Step(running);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Repeats.Add(new Engine.Repeat { owner = this, method = methodName, next = Engine.Now + time, rate = repeatRate });
        }
    }

    /// <summary>
    /// The player loop. The host calls RunFrame once a frame.
    /// </summary>
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator routine; public double wake; public int frame; }
        internal class Repeat { public MonoBehaviour owner; public string method; public double next; public float rate; }

        // Game time is summed from float frame times, so a due time within this much counts as reached.
        private const double Tolerance = 1e-4;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Routine> Routines = new List<Routine>();
        internal static readonly List<Repeat> Repeats = new List<Repeat>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static double Now;
        private static int frameCount;

        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Now += deltaTime;
            frameCount++;
            // What a Start enables starts in the same frame, before any Update.
            for (var fresh = Behaviours().Where(b => !b.started).ToList(); fresh.Count > 0; fresh = Behaviours().Where(b => !b.started).ToList())
            {
                foreach (var behaviour in fresh)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (var behaviour in Behaviours().Where(b => b.started))
                Send(behaviour, "FixedUpdate");
            foreach (var behaviour in Behaviours().Where(b => b.started))
                Send(behaviour, "Update");
            foreach (var running in Routines.ToArray())
            {
                if (running.frame < frameCount && running.wake <= Now + Tolerance && Routines.Contains(running))
                    Step(running);
            }
            foreach (var repeat in Repeats.ToArray())
            {
                for (; repeat.next <= Now + Tolerance; repeat.next += repeat.rate)
                    Send(repeat.owner, repeat.method);
            }
            DG.Tweening.Tweener.UpdateAll(deltaTime);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        internal static void Step(Routine running)
        {
            running.frame = frameCount;
            bool more = false;
            try
            {
                more = running.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            if (!more)
                Routines.Remove(running);
            else
                running.wake = running.routine.Current is WaitForSeconds wait ? Now + wait.seconds : Now;
        }

        // A message is found by name on the component's class, private ones too, the most derived
        // first. A script's exception is logged, as the player does, and the game goes on.
        internal static void Send(MonoBehaviour target, string message, object value = null)
        {
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var type = target.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == message);
                messages[key] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // No sound is played and isPlaying stays true until Stop, unlike Unity, where it turns
            // false when a clip that does not loop ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Collider2D : Component
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/path.txt beside the program; null when there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Only text files, as a TextAsset; any other T gives null, unlike Unity, which loads
            // assets of every type.
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) as T : null;
        }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// Kept in memory only, unlike Unity, which reads and writes the system clipboard.
        /// </summary>
        public static string systemCopyBuffer { get; set; } = "";
    }

    /// <summary>
    /// The player's log: standard error.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory and lost when the program ends, unlike Unity, which stores the values on
        /// disk.
        /// </summary>
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out var value) && value is int number ? number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out var value) && value is string text ? text : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    public delegate void AndroidJavaRunnable();

    /// <summary>
    /// No device here: each call is written to the log as class.method(args), an
    /// AndroidJavaRunnable argument runs at once as the UI thread would, a call typed
    /// AndroidJavaObject returns a new one and other typed calls return default.
    /// </summary>
    public class AndroidJavaObject
    {
        private readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (!(this is AndroidJavaClass))
                Bridge("new " + className, args);
        }

        private AndroidJavaObject(string className, bool returned)
        {
            this.className = className;
        }

        public override string ToString() => className;

        public void Call(string methodName, params object[] args)
        {
            Bridge(className + "." + methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Returned<T>(className + "." + methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Bridge(className + "." + methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Returned<T>(className + "." + methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Returned<T>(className + "." + fieldName, null);
        }

        private static T Returned<T>(string call, object[] args)
        {
            Bridge(call, args);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(call, true) : default;
        }

        private static void Bridge(string call, object[] args)
        {
            Debug.Log(args == null ? call : call + "(" + string.Join(", ", args) + ")");
            foreach (var runnable in (args ?? new object[0]).OfType<AndroidJavaRunnable>())
                runnable();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var listener in listeners.ToArray())
                listener();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
        public bool interactable = true;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class InputField : Component
    {
        public string text = "";
    }
}

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
