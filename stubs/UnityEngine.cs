// Stand-in for the Unity engine, the host that loads the game's scripts: only the members the
// scripts call, and a plain player loop (PlayerLoop) that the example program drives frame by frame.
// Speakers, particles and animators print one line when they act instead of playing anything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }

        public override string ToString() => name + " (" + GetType().Name + ")";
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeSelf { get; private set; } = true;
        public bool active { get => activeSelf; set => SetActive(value); }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                // Awake and Start wait here for the next PlayerLoop.Frame; Unity calls Awake
                // inside AddComponent when the object is active.
                PlayerLoop.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A method that no component has is skipped silently, where Unity's SendMessage logs an
        /// error for a missing receiver.
        /// </summary>
        public void SendMessage(string method)
        {
            foreach (Component component in components.ToList())
            {
                PlayerLoop.Invoke(component, method);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy)
            {
                return new T[0];
            }
            return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(child => child.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Run(routine);
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localEulerAngles;
        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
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
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public static class Mathf
    {
        public static float Sin(float f) => (float)Math.Sin(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 s, so Time.time grows by exactly one sixtieth a frame; Unity measures each
        /// frame's real length.
        /// </summary>
        public static float deltaTime = 1f / 60f;
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Input
    {
        internal static string keyDown;

        public static bool GetKeyDown(string name) => name == keyDown;
    }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>The host program's own id, never the game's store id.</summary>
        public static string identifier => Assembly.GetEntryAssembly()?.GetName().Name ?? "host";
        /// <summary>Set by Quit: the host ends its run.</summary>
        public static bool hasQuit;

        /// <summary>
        /// Only prints the address; Unity opens it in the device's browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OPEN URL " + url);

        public static void Quit()
        {
            Debug.Log("QUIT");
            hasQuit = true;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only and lost when the process ends, whereas Unity's PlayerPrefs persist
        /// on the device.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            // With no clip set this throws on clip.name, where Unity plays nothing.
            Debug.Log("MUSIC " + clip.name);
        }

        public void Pause()
        {
            isPlaying = false;
            Debug.Log("MUSIC PAUSED");
        }

        public void PlayOneShot(AudioClip clip, float volume) => Debug.Log("SOUND " + clip.name + " " + volume);
    }

    public class ParticleSystem : Component
    {
        public void Play() => Debug.Log("PARTICLES " + name);
    }

    public class Animator : Behaviour
    {
        /// <summary>Methods the scene bound to a trigger (as a clip's end event), sent to this object.</summary>
        public readonly Dictionary<string, string> events = new Dictionary<string, string>();

        public void SetTrigger(string trigger)
        {
            Debug.Log("ANIMATION " + trigger + " " + name);
            if (events.TryGetValue(trigger, out string method))
            {
                // The bound method is sent at once, inside SetTrigger; in Unity an animation event
                // fires later, when the playing clip reaches it.
                gameObject.SendMessage(method);
            }
        }
    }

    /// <summary>
    /// The player loop: Frame runs one frame of 1/60 s, Awake then Start once for each behaviour on
    /// an active object, every Update, then the coroutines that are due.
    /// </summary>
    public static class PlayerLoop
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        static readonly List<(IEnumerator routine, int frame, float time)> waiting = new List<(IEnumerator, int, float)>();
        static int frame;
        static string pressed;

        internal static void Add(MonoBehaviour behaviour) => behaviours.Add(behaviour);

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Anything yielded besides WaitForSeconds, a nested IEnumerator included, only
                // waits one frame; Unity runs a yielded IEnumerator as a nested coroutine first.
                waiting.Add((routine, frame + 1, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f)));
            }
        }

        public static void Press(string key) => pressed = key;

        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            Input.keyDown = pressed;
            pressed = null;
            Call(awoken, "Awake");
            Call(started, "Start");
            foreach (MonoBehaviour behaviour in Active().Where(started.Contains))
            {
                Invoke(behaviour, "Update");
            }
            var due = waiting.Where(w => w.frame <= frame && w.time <= Time.time + 0.001f).ToList();
            waiting.RemoveAll(due.Contains);
            due.ForEach(w => Run(w.routine));
        }

        public static void Clear()
        {
            behaviours.Clear();
            awoken.Clear();
            started.Clear();
            waiting.Clear();
            pressed = null;
            Application.hasQuit = false;
        }

        static List<MonoBehaviour> Active() => behaviours.Where(b => b.gameObject.activeInHierarchy).ToList();

        static void Call(HashSet<MonoBehaviour> done, string method)
        {
            foreach (MonoBehaviour behaviour in Active().Where(done.Add).ToList())
            {
                Invoke(behaviour, method);
            }
        }

        /// <summary>
        /// Calls the target's method of that name with no parameters, public or not, where it has one.
        /// </summary>
        internal static void Invoke(Component target, string method)
        {
            MethodInfo info = target.GetType().GetMethod(method, Flags, Type.EmptyTypes);
            if (info != null)
            {
                ((Action)info.CreateDelegate(typeof(Action), target))();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
