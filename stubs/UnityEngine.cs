// Stand-in for the game engine (namespace UnityEngine): scenes, objects, the frame loop, input, time, level
// loads and the GUI. It is plain: it draws nothing. It runs the scripts frame by frame as the engine does and
// writes to standard output one line for each thing a player would see or hear.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side: the scenes it registers, the scene that runs, and one call a frame.</summary>
    public static class Engine
    {
        /// <summary>The scenes by name, in the order of their level numbers.</summary>
        public static readonly OrderedDictionary<string, Action> levels = new OrderedDictionary<string, Action>();
        public static readonly List<GameObject> scene = new List<GameObject>();
        public static int frame;
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        internal static readonly Dictionary<GameObject, float> removals = new Dictionary<GameObject, float>();
        internal static readonly List<string> drawn = new List<string>();
        internal static string levelToLoad;
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static string drawnBefore = "";

        /// <summary>Starts a run afresh in that scene: frame 0, time 0, no key held.</summary>
        public static void Start(string level)
        {
            frame = 0;
            Time.time = 0f;
            held.Clear();
            heldBefore.Clear();
            drawnBefore = "";
            Load(level);
        }

        /// <summary>Runs one frame with these keys held, then the removals and the level load that are due.</summary>
        public static void Frame(IEnumerable<KeyCode> keys)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
            frame++;
            var scripts = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts)
            {
                if (started.Add(script))
                {
                    Send(script, "Start");
                }
            }
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                scripts.ForEach(script => Send(script, message));
            }
            drawn.Clear();
            foreach (var script in scripts)
            {
                GUI.skin = null;
                Send(script, "OnGUI");
            }
            string draws = string.Join(" | ", drawn);
            if (draws != drawnBefore)
            {
                Console.WriteLine("draw " + draws);
                drawnBefore = draws;
            }
            foreach (var due in removals.Where(r => r.Value <= Time.time).ToList())
            {
                removals.Remove(due.Key);
                scene.Remove(due.Key);
                Console.WriteLine("remove " + due.Key.name);
            }
            Time.time = frame * Time.deltaTime;
            if (levelToLoad != null)
            {
                Load(levelToLoad);
            }
        }

        /// <summary>Sends a message to every script of an object, as the engine does for collisions.</summary>
        internal static void Message(GameObject target, string message, object argument)
        {
            foreach (var script in target.components.OfType<MonoBehaviour>().ToList())
            {
                Send(script, message, argument);
            }
        }

        static void Send(MonoBehaviour script, string message, params object[] arguments)
        {
            var method = script.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        static void Load(string level)
        {
            scene.Clear();
            removals.Clear();
            started.Clear();
            levelToLoad = null;
            Console.WriteLine("load level " + level);
            levels[level]();
        }
    }

    public class Object
    {
        public string name;

        /// <summary>Clones a game object into the scene, with copies of its components and their field values.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in source.components)
            {
                copy.Add((Component)component.MemberwiseClone());
            }
            Engine.scene.Add(copy);
            Console.WriteLine("spawn " + copy.name + " at " + position);
            return copy;
        }

        /// <summary>Removes a game object at the end of this frame.</summary>
        public static void Destroy(Object target)
        {
            Destroy(target, 0f);
        }

        /// <summary>Removes a game object once that many seconds have passed; the earliest request wins.</summary>
        public static void Destroy(Object target, float delay)
        {
            var gameObject = (GameObject)target;
            float due = Time.time + delay;
            if (!Engine.removals.TryGetValue(gameObject, out float before) || due < before)
            {
                Engine.removals[gameObject] = due;
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        /// <summary>The first component whose class has that name, or null.</summary>
        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => c.GetType().Name == type);
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
        public Animation animation => (Animation)GetComponent(typeof(Animation));
        public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
        public ParticleEmitter particleEmitter => (ParticleEmitter)GetComponent(typeof(ParticleEmitter));

        public Component GetComponent(Type type)
        {
            return gameObject.components.FirstOrDefault(type.IsInstanceOfType);
        }

        public Component GetComponent(string type)
        {
            return gameObject.GetComponent(type);
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>Objects here have no parents, so each is its own root.</summary>
        public Transform root => this;

        /// <summary>Turns by these angles in degrees, on top of the current rotation.</summary>
        public void Rotate(float x, float y, float z)
        {
            rotation = rotation * Quaternion.Euler(x, y, z);
        }
    }

    public enum KeyCode
    {
        Return,
        Z,
        X,
        T,
        Y,
        F8,
        LeftArrow,
        RightArrow,
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key) && !Engine.heldBefore.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !Engine.held.Contains(key) && Engine.heldBefore.Contains(key);
    }

    public static class Time
    {
        public const float deltaTime = 0.02f;
        public static float time;
    }

    public static class Application
    {
        public static void LoadLevel(int index)
        {
            Engine.levelToLoad = Engine.levels.GetAt(index).Key;
        }

        public static void LoadLevel(string name)
        {
            Engine.levelToLoad = name;
        }
    }

    public static class Screen
    {
        public const int width = 640;
        public const int height = 480;
    }

    public class GUISkin : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    /// <summary>Records what each frame draws; the engine reports it when it differs from the frame before.</summary>
    public static class GUI
    {
        public static GUISkin skin;

        public static void Box(Rect position, string text)
        {
            Engine.drawn.Add("box " + position + " " + skin?.name);
        }

        public static void Label(Rect position, Texture image)
        {
            Engine.drawn.Add("label " + position + " " + image.name);
        }
    }
}
