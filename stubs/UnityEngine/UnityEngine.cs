// A plain stand-in for the Unity engine, which can't be had here: only the types and members that
// src/ calls, plus the engine's own part (player loop, 2D box physics, trigger messages). No renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        internal static Quaternion AboutZ(float degrees) => new Quaternion(0, 0, MathF.Sin(degrees * MathF.PI / 360), MathF.Cos(degrees * MathF.PI / 360));
    }

    public enum KeyCode { Space }

    public class Object
    {
        public string name;

        /// <summary>
        /// The parent argument is ignored and only the object's own components are copied, unlike
        /// Unity, which parents the clone and copies its child objects too.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var clone = new GameObject(original.name) { tag = original.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var c in original.components)
            {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            Engine.scene.Add(clone);
            return clone;
        }

        /// <summary>
        /// Removes the object from the scene at once, while Unity destroys it only after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.scene.Remove(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        public readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        public void SetActive(bool value) => activeSelf = value;
        /// <summary>
        /// Transform is not in the components list, so GetComponent&lt;Transform&gt;() gives null
        /// here, unlike Unity, which returns the transform.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// A tag that is not defined just gives an empty array here, while Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public readonly List<Transform> children = new List<Transform>();

        public Vector3 eulerAngles => new Vector3(0, 0, (MathF.Atan2(rotation.z, rotation.w) * 360 / MathF.PI + 360) % 360);
        public Transform GetChild(int index) => children[index];
        public void Translate(Vector3 translation) => position += TransformDirection(translation);
        public void SetPositionAndRotation(Vector3 position, Quaternion rotation) => (this.position, this.rotation) = (position, rotation);

        public Vector3 TransformDirection(Vector3 v)
        {
            float a = eulerAngles.z * MathF.PI / 180;
            return new Vector3(v.x * MathF.Cos(a) - v.y * MathF.Sin(a), v.x * MathF.Sin(a) + v.y * MathF.Cos(a), v.z);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 centerOfMass;
        public float gravityScale = 1, drag;
        internal Vector2 force, velocity;
        internal float torque, spin;

        public void AddForce(Vector2 f) => force = new Vector2(force.x + f.x, force.y + f.y);

        public void AddTorque(float t) => torque += t;
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        /// <summary>
        /// Prints the clip's name and ignores volume instead of playing any sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volume) => Console.WriteLine($"sound: {clip.name}");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 0.02 s here, unlike Unity's varying frame time.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => deltaTime;
        public static float fixedTime => Engine.steps / 50f;
    }

    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    // The engine's player loop: each frame of 0.02 s runs Start where due, one physics step, then Update.
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static int steps;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void Reset()
        {
            scene.Clear();
            contacts.Clear();
            steps = 0;
        }

        public static void Frame()
        {
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            Step();
            foreach (var b in Behaviours())
            {
                Call(b, "Update");
            }
            Input.down.Clear();
        }

        static MonoBehaviour[] Behaviours() => scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

        static void Call(MonoBehaviour b, string method, params object[] args)
        {
            if (b.gameObject.activeSelf)
            {
                b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
            }
        }

        static void Step()
        {
            steps++;
            float dt = Time.deltaTime;
            foreach (var rb in scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<Rigidbody2D>()))
            {
                float damp = 1 + dt * rb.drag;
                rb.velocity = new Vector2((rb.velocity.x + rb.force.x * dt) / damp, (rb.velocity.y + (rb.force.y - 9.81f * rb.gravityScale) * dt) / damp);
                rb.spin = (rb.spin + rb.torque * dt) / damp;
                rb.force = new Vector2();
                rb.torque = 0;
                rb.transform.position += new Vector3(rb.velocity.x, rb.velocity.y, 0) * dt;
                rb.transform.rotation = Quaternion.AboutZ(rb.transform.eulerAngles.z + rb.spin * dt * 180 / MathF.PI);
            }

            var boxes = scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<BoxCollider2D>()).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Vector3 p = a.transform.position, q = b.transform.position;
                    // Any two overlapping boxes get trigger messages here, with no trigger
                    // collider or Rigidbody2D needed as in Unity. OnTriggerExit2D is never sent.
                    if (MathF.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && MathF.Abs(p.y - q.y) * 2 < a.size.y + b.size.y)
                    {
                        now.Add((a, b));
                        string message = contacts.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                        foreach (var (self, other) in new[] { (a, b), (b, a) })
                        {
                            foreach (var m in self.gameObject.components.OfType<MonoBehaviour>())
                            {
                                Call(m, message, other);
                            }
                        }
                    }
                }
            }
            contacts = now;
        }
    }
}
