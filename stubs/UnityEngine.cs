// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts call.
// No engine is rebuilt: nothing is drawn and no sound is made. What the host (the example and
// the tests) needs beyond the engine's own API is in Host.cs.
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // A destroyed object compares equal to null, as in the engine
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = (object)a == null || a.destroyed;
            bool bGone = (object)b == null || b.destroyed;
            if(aGone || bGone)
            {
                return aGone && bGone;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            if(obj is GameObject gameObject)
            {
                gameObject.Remove();
            }
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach(GameObject gameObject in GameObject.Live())
            {
                T found = gameObject.GetComponent<T>();
                if(found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        // Every object of the loaded scenes, in the order they were made
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;

        public string tag;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach(Component component in components)
            {
                if(component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        // Calls the named method, public or not, on each script of this object
        public void SendMessage(string methodName, object value)
        {
            foreach(Component component in components)
            {
                if(component is MonoBehaviour script)
                {
                    script.Call(methodName, value);
                }
            }
        }

        public static GameObject Find(string name)
        {
            foreach(GameObject gameObject in Live())
            {
                if(gameObject.name == name)
                {
                    return gameObject;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach(GameObject gameObject in Live())
            {
                if(gameObject.tag == tag)
                {
                    return gameObject;
                }
            }
            return null;
        }

        // The active objects, copied so that a script may load a scene while they are walked
        internal static List<GameObject> Live()
        {
            return all.FindAll(gameObject => gameObject.activeSelf);
        }

        // Destroys this object and its components; each script gets OnDisable
        internal void Remove()
        {
            destroyed = true;
            all.Remove(this);
            foreach(Component component in components)
            {
                component.destroyed = true;
                if(component is MonoBehaviour script)
                {
                    script.Call("OnDisable");
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // The engine looks at the object itself first; this stand-in keeps no children
        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        // The engine calls a script's messages by name, public or not
        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if(method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Canvas : Behaviour
    {
    }

    // No sound device: the source keeps what it played for the host to read
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;
        public List<AudioClip> oneShots = new List<AudioClip>();

        public void Play()
        {
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            oneShots.Add(oneShot);
        }
    }

    // No state machine: the animator keeps its bools and the triggers fired for the host to read
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public List<string> triggers = new List<string>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.GetValueOrDefault(name);
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        // The upper bound is excluded; Range(n, n) is n
        public static int Range(int min, int max)
        {
            if(max <= min)
            {
                return min;
            }
            return generator.Next(min, max);
        }
    }
}
