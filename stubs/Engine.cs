// Stand-in for the Unity engine's core: objects, components, the frame loop and scene loading, so that
// the game's scripts run without Unity. It holds only what the scripts and the start use.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = a is null || a.destroyed;
            bool bIsNull = b is null || b.destroyed;
            return aIsNull || bIsNull ? aIsNull && bIsNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => this == other as Object;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(GameObject gameObject) => Engine.destroyQueue.Add(gameObject);
        public static void DontDestroyOnLoad(GameObject gameObject) => gameObject.kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Unlike Unity, SetActive only flips the flag here and calls no OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            // Awake runs even when the object is inactive, unlike Unity, which waits until it
            // becomes active; OnEnable is never called.
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public static GameObject Find(string name) => Engine.objects.Find(o => o.activeSelf && !o.destroyed && o.name == name);
        /// <summary>
        /// An undefined tag gives null in this stub; Unity throws a UnityException when asked for a
        /// tag not defined in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.activeSelf && !o.destroyed && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// No parent hierarchy: an object's local position is its position.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localPosition { get => position; set => position = value; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Console.WriteLine(message);

        internal void Call(string method, params object[] args)
        {
            MethodInfo found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            found?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    /// <summary>
    /// What Unity runs itself: frames of 1/60 s, Start, Update and box contacts on active objects in
    /// the order they were made; destroys and a scene load at the end of the frame.
    /// </summary>
    public static class Engine
    {
        public const float frameTime = 1f / 60;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;
        internal static string activeScene = "";

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>
        /// One frame; beforeUpdate runs where Unity handles UI clicks, after Start and before Update.
        /// </summary>
        public static void Frame(Action beforeUpdate = null)
        {
            // deltaTime is always 1/60 times timeScale here; Unity's follows real frame times.
            Time.deltaTime = frameTime * Time.timeScale;
            List<GameObject> frameObjects = new List<GameObject>(objects);
            foreach (MonoBehaviour behaviour in Behaviours(frameObjects))
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            beforeUpdate?.Invoke();
            foreach (MonoBehaviour behaviour in Behaviours(frameObjects))
            {
                behaviour.Call("Update");
            }
            // Contacts are sent after Update for any overlapping boxes, with no Rigidbody2D
            // needed; Unity sends OnCollisionStay2D from its physics step, which runs before
            // Update.
            Collide(frameObjects);
            Input.Clear();
            FlushDestroyed();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours(List<GameObject> frameObjects)
        {
            foreach (GameObject o in frameObjects)
            {
                foreach (Component component in o.components.ToArray())
                {
                    if (component is MonoBehaviour behaviour && o.activeSelf && !o.destroyed)
                    {
                        yield return behaviour;
                    }
                }
            }
        }

        static void Collide(List<GameObject> frameObjects)
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject o in frameObjects)
            {
                // Only the first Collider2D of each object is tested, where Unity tests every
                // collider.
                Collider2D collider = o.GetComponent<Collider2D>();
                if (collider != null)
                {
                    colliders.Add(collider);
                }
            }
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject.activeSelf && b.gameObject.activeSelf && a.Overlaps(b))
                    {
                        Touch(a.gameObject, b);
                        Touch(b.gameObject, a);
                    }
                }
            }
        }

        static void Touch(GameObject o, Collider2D other)
        {
            foreach (Component component in o.components.ToArray())
            {
                (component as MonoBehaviour)?.Call("OnCollisionStay2D", new Collision2D { collider = other });
            }
        }

        static void Kill(GameObject o)
        {
            o.destroyed = true;
            foreach (Component component in o.components)
            {
                component.destroyed = true;
            }
        }

        static void FlushDestroyed()
        {
            destroyQueue.ForEach(Kill);
            destroyQueue.Clear();
            objects.RemoveAll(o => o.destroyed);
        }

        internal static bool IsScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Console.WriteLine($"error: no scene named '{name}'");
            }
            return scenes.ContainsKey(name);
        }

        internal static void LoadAtFrameEnd(string name)
        {
            if (IsScene(name))
            {
                pendingScene = name;
            }
        }

        /// <summary>
        /// Replaces every object but those kept by DontDestroyOnLoad with what the named scene makes.
        /// </summary>
        public static void Load(string name)
        {
            if (!IsScene(name))
            {
                return;
            }
            objects.FindAll(o => !o.kept).ForEach(Kill);
            objects.RemoveAll(o => o.destroyed);
            activeScene = name;
            Console.WriteLine($"scene {name} loaded");
            scenes[name]();
            FlushDestroyed();
        }

        /// <summary>
        /// A clean engine: no objects, no saved PlayerPrefs, time scale 1, no input, signed out.
        /// </summary>
        public static void Reset()
        {
            objects.ForEach(Kill);
            objects.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            activeScene = "";
            Time.timeScale = 1;
            Input.Clear();
            PlayerPrefs.Clear();
            Random.Reset();
            Social.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadAtFrameEnd(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
