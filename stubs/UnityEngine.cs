// Stand-in for the Unity engine and DOTween: only what the game's scripts call, and a small player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 operator -(Vector2 v) => new Vector2(-v.x, -v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s for every frame, where Unity's value varies from frame to frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>
        /// Returns the set value at once with no smoothing, unlike Unity's GetAxis for keys.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public class Object
    {
        /// <summary>
        /// Removes the object at once, where Unity destroys it after the current frame.
        /// </summary>
        public static void Destroy(Object obj) => GameLoop.scene.Remove(obj as GameObject);
        /// <summary>
        /// Also finds inactive objects, which Unity's FindObjectOfType skips.
        /// </summary>
        public static T FindObjectOfType<T>() => GameLoop.Live<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        public GameObject()
        {
            transform = AddComponent<Transform>();
            GameLoop.scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            GameLoop.Send(component, "Awake");
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
    }

    public class Transform : Component
    {
        public Vector3 position, localScale;
    }

    public class MonoBehaviour : Component { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float rotation;
        public bool isKinematic;
        public Vector2 position { get => transform.position; set => transform.position = value; }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // The nearest collider met within the distance, passing over one that holds the origin.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D hit = new RaycastHit2D();
            foreach (BoxCollider2D box in GameLoop.Live<BoxCollider2D>())
            {
                var (xNear, xFar) = Slab(origin.x, direction.x, box.transform.position.x, box.size.x);
                var (yNear, yFar) = Slab(origin.y, direction.y, box.transform.position.y, box.size.y);
                float near = Math.Max(xNear, yNear);
                if (near >= 0 && near <= Math.Min(xFar, yFar) && near <= distance)
                {
                    distance = near;
                    hit.collider = box;
                }
            }
            return hit;
        }

        private static (float, float) Slab(float origin, float direction, float centre, float size)
        {
            float t1 = (centre - size / 2 - origin) / direction, t2 = (centre + size / 2 - origin) / direction;
            return (Math.Min(t1, t2), Math.Max(t1, t2));
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;
        /// <summary>
        /// Both play methods do nothing here.
        /// </summary>
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class GameLoop
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static void Clear()
        {
            scene.Clear();
            started.Clear();
        }

        public static void Run(float seconds)
        {
            for (int frame = (int)Math.Round(seconds / Time.deltaTime); frame > 0; frame--)
            {
                // Every behaviour gets Start, FixedUpdate and Update even on an inactive object,
                // and FixedUpdate runs exactly once per frame.
                Live<MonoBehaviour>().Where(started.Add).ToList().ForEach(b => Send(b, "Start"));
                Live<MonoBehaviour>().ForEach(b => Send(b, "FixedUpdate"));
                foreach (Rigidbody2D body in Live<Rigidbody2D>())
                    body.position = new Vector2(body.position.x + body.velocity.x * Time.deltaTime, body.position.y + body.velocity.y * Time.deltaTime);
                // A trigger's object hears of each collider that overlaps it, every frame of the overlap.
                foreach (BoxCollider2D trigger in Live<BoxCollider2D>().Where(c => c.isTrigger))
                    foreach (BoxCollider2D other in Live<BoxCollider2D>().Where(c => c.gameObject != trigger.gameObject && Overlap(c, trigger)))
                        trigger.gameObject.components.ForEach(c => Send(c, "OnTriggerEnter2D", other));
                Live<MonoBehaviour>().ForEach(b => Send(b, "Update"));
            }
        }

        internal static List<T> Live<T>() => scene.SelectMany(o => o.components).OfType<T>().ToList();

        internal static void Send(Component component, string message, params object[] args) =>
            component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args);

        private static bool Overlap(BoxCollider2D a, BoxCollider2D b) =>
            Math.Abs(a.transform.position.x - b.transform.position.x) * 2 < a.size.x + b.size.x
            && Math.Abs(a.transform.position.y - b.transform.position.y) * 2 < a.size.y + b.size.y;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement { }

namespace DG.Tweening { }
