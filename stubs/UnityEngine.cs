// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only the members the game's scripts call,
// plus Host, the engine's host side that the example and the tests drive: the scene list, one frame, a
// trigger contact. Nothing is rendered; lifecycle methods are found by name, as Unity does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only null is false in this stub. Unity also treats a destroyed object as false.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null);
        }

        /// <summary>
        /// The copy is a blank object with only the name plus "(Clone)" and the tag, and anything
        /// but a GameObject fails the cast. Unity's Instantiate also copies components and
        /// children, and it accepts any Object.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject asset = (GameObject)original;
            return new GameObject(asset.name + "(Clone)") { tag = asset.tag };
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.Active().SelectMany(g => g.GetComponents<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
            if (value && !Host.loading)
            {
                Host.Wake(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            return Host.Active().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Host.Active().FirstOrDefault(g => g.tag == tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value) value.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;

        // A behaviour switched on while its object is active gets its Start before the next frame's Updates.
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                if (value && gameObject.activeInHierarchy) Host.pending.Add(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Run(this, routine);
        }

        public void StartCoroutine(string methodName, object value)
        {
            StartCoroutine((IEnumerator)Host.Call(this, methodName, value));
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(Invoking(methodName, time));
        }

        IEnumerator Invoking(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Host.Call(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        /// <summary>
        /// The trigger stays set until it is overwritten, unlike Unity, where a transition consumes
        /// it.
        /// </summary>
        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return parameters.TryGetValue(name, out value) && value;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        /// <summary>
        /// Playing never ends on its own here. In Unity, isPlaying turns false when a non-looping
        /// clip finishes.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Camera : Behaviour { }
    public class Canvas : Behaviour { }
    public class Collider : Component { }

    public class SpaceAttribute : System.Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class PlayerPrefs
    {
        // Kept in memory for the run; the host lists them.
        public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            System.Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static string loadedLevelName;

        // Replaces the scene by the one the host registered under that name; an unknown name leaves it empty.
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Host.objects.Clear();
            Host.pending.Clear();
            Host.routines.Clear();
            System.Action build;
            Host.loading = true;
            if (Host.scenes.TryGetValue(name, out build)) build();
            Host.loading = false;
            foreach (GameObject root in Host.objects.Where(g => !g.transform.parent).ToList())
            {
                Host.Wake(root);
            }
        }
    }

    public static class Resources
    {
        // A shipped asset Resources/PATH.prefab beside the build loads as a blank object outside the scene.
        public static Object Load(string path)
        {
            if (!System.IO.File.Exists(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".prefab"))) return null;
            GameObject asset = new GameObject(path);
            Host.objects.Remove(asset);
            return asset;
        }
    }

    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        internal static readonly List<Behaviour> pending = new List<Behaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static bool loading;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wait;
        }

        public static void RegisterScene(string name, System.Action build)
        {
            scenes[name] = build;
        }

        // The objects active in the hierarchy of the loaded scene: all that Find and the host see.
        public static IEnumerable<GameObject> Active()
        {
            return objects.Where(g => g.activeInHierarchy).ToList();
        }

        // Awake once for each behaviour of an object that is now active in the hierarchy, and its children's.
        internal static void Wake(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (Behaviour b in g.GetComponents<Behaviour>())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (b.enabled) pending.Add(b);
            }
            foreach (Transform child in g.transform.children.ToList())
            {
                Wake(child.gameObject);
            }
        }

        // One frame of the given length: waits and invokes count scaled time, then Start, then Update.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            // Waiting coroutines resume here, before Start and Update. Unity resumes
            // WaitForSeconds after Update.
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if ((r.wait -= Time.deltaTime) <= 0)
                {
                    routines.Remove(r);
                    Run(r.owner, r.steps);
                }
            }
            List<Behaviour> starting = pending.ToList();
            pending.Clear();
            foreach (Behaviour b in starting.Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (Behaviour b in Active().SelectMany(g => g.GetComponents<Behaviour>()))
            {
                if (b.enabled && b.started && b.gameObject.activeInHierarchy) Call(b, "Update");
            }
        }

        // Objects a and b touch: each one's scripts get OnTriggerEnter with the other's collider.
        public static void Touch(GameObject a, GameObject b)
        {
            foreach (GameObject[] pair in new[] { new[] { a, b }, new[] { b, a } })
            {
                foreach (MonoBehaviour script in pair[0].GetComponents<MonoBehaviour>())
                {
                    Call(script, "OnTriggerEnter", pair[1].GetComponent<Collider>());
                }
            }
        }

        // Runs a coroutine to its next yield; an error is logged and ends it, as in the engine.
        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            try
            {
                if (!steps.MoveNext()) return;
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
                return;
            }
            WaitForSeconds wait = steps.Current as WaitForSeconds;
            routines.Add(new Routine { owner = owner, steps = steps, wait = wait == null ? 0 : wait.seconds });
        }

        internal static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return m == null ? null : m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }
}
