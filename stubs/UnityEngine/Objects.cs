/*
 * Stand-in for Unity's engine: the objects, components and scene lookups that the scripts in src/
 * use. host/ builds the scenes from these and PlayerLoop runs them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj, float t)
        {
            PlayerLoop.Destroy(obj, t);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return PlayerLoop.Instantiate(original as GameObject, position, rotation) as T;
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }
    }
#pragma warning restore 660, 661

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        // A prefab stays out of the scene; everything else joins the current scene.
        internal GameObject(string name, bool prefab = false)
        {
            this.name = name;
            transform = AddComponent(new RectTransform());
            if (!prefab)
            {
                PlayerLoop.objects.Add(this);
            }
        }

        internal T AddComponent<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return PlayerLoop.objects.FirstOrDefault(o => o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return PlayerLoop.objects.FirstOrDefault(o => o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    // Position is the world position; a child keeps its offset from its parent.
    public class Transform : Component
    {
        internal Vector3 local;
        internal float angle;
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get
            {
                return parent == null ? local : parent.position + local;
            }
            set
            {
                local = parent == null ? value : value + parent.position * -1;
            }
        }

        public Vector3 right => new Quaternion { z = angle } * Vector3.right;

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = p;
            p.children.Add(this);
            position = world;
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Camera : Component
    {
        public bool enabled = true;

        public static Camera main => PlayerLoop.objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // No screen here: screen and world points are the same.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
        public bool enabled = true;
    }

    public class AudioClip : Object
    {
    }

    // There is no sound device: Play logs the clip it plays.
    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Debug.Log("AudioSource on " + gameObject.name + " plays " + clip?.name);
        }
    }

    public class SerializeField : System.Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            System.Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            PlayerLoop.quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        internal static string requested;

        public static void LoadScene(string sceneName)
        {
            if (scenes.ContainsKey(sceneName))
            {
                requested = sceneName;
            }
            else
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            }
        }
    }
}

namespace UnityEngine.UI
{
    internal static class Placeholder
    {
    }
}

namespace UnityEngine.Events
{
    internal static class Placeholder
    {
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    internal static class Placeholder
    {
    }
}
