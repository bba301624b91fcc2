// A plain stand-in for the Unity engine: only the members that src/ and the start call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// A zero vector gives NaN components here, while Unity's normalized returns the zero
        /// vector.
        /// </summary>
        public Vector3 normalized => this * (1 / MathF.Sqrt(x * x + y * y + z * z));
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    // Holds Euler angles, applied as Unity does: z, then x, then y.
    public struct Quaternion
    {
        public Vector3 euler;
        public static Quaternion identity => default;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };
        /// <summary>
        /// Adds the Euler angles, while Unity composes the rotations. The two agree only when the
        /// turns are about one axis.
        /// </summary>
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { euler = a.euler + b.euler };
        public static Vector3 operator *(Quaternion q, Vector3 v) => Turn(Turn(Turn(v, q.euler.z, 2), q.euler.x, 0), q.euler.y, 1);
        internal Vector3 Undo(Vector3 v) => Turn(Turn(Turn(v, -euler.y, 1), -euler.x, 0), -euler.z, 2);

        static Vector3 Turn(Vector3 v, float degrees, int axis)
        {
            float r = degrees * MathF.PI / 180, c = MathF.Cos(r), s = MathF.Sin(r);
            if (axis == 0)
                return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
            if (axis == 1)
                return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // The start sets it for each frame.
    public static class Input
    {
        public static Dictionary<string, float> axes = new();
        public static HashSet<string> down = new();
        public static float GetAxis(string name) => axes.GetValueOrDefault(name);
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetMouseButtonDown(int button) => down.Contains("Mouse" + button);
    }

    public struct LayerMask { }
    public struct RaycastHit { }

    // The only collider is the floor, the plane y = 0.
    public static class Physics
    {
        /// <summary>
        /// Ignores layerMask, unlike Unity.
        /// </summary>
        public static bool CheckSphere(Vector3 position, float radius, LayerMask layerMask) => position.y <= radius;

        /// <summary>
        /// Uses only the y component of the direction, and hitInfo stays empty, unlike Unity.
        /// </summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            return origin.y + MathF.Min(0, direction.y * maxDistance) <= radius;
        }
    }

    public class SerializeField : Attribute { }

    public class Object
    {
        internal static List<(GameObject obj, float time)> doomed = new();

        /// <summary>
        /// Copies only the top object's components, and shallowly. Unlike Unity, it does not copy
        /// children, keep activeSelf or call Awake.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)");
            foreach (var c in original.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            GameObject.scene.Add(copy);
            return copy;
        }

        public static void Destroy(GameObject obj, float t = 0)
        {
            doomed.Add((obj, Time.time + t));
        }
    }

    public class GameObject : Object
    {
        public static List<GameObject> scene = new();
        public string name;
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new();

        /// <summary>
        /// Unlike Unity, a new GameObject is not placed in the scene, so nothing runs it until it
        /// is added to scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform _parent;
        /// <summary>
        /// localScale starts at zero here, while Unity starts objects at scale (1, 1, 1).
        /// </summary>
        public Vector3 localPosition, localScale;
        public Quaternion localRotation;

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
            set => localPosition = _parent == null ? value : _parent.rotation.Undo(value + _parent.position * -1);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : new Quaternion { euler = value.euler + _parent.rotation.euler * -1 };
        }

        // Keeps the world position and rotation, as Unity does.
        public Transform parent
        {
            get => _parent;
            set
            {
                var p = position;
                var r = rotation;
                _parent = value;
                position = p;
                rotation = r;
            }
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public void Rotate(Vector3 eulers) => localRotation = localRotation * new Quaternion { euler = eulers };
        public bool IsChildOf(Transform p) => this == p || (_parent != null && _parent.IsChildOf(p));
        public Transform Find(string n) => GameObject.scene.FirstOrDefault(g => g.transform._parent == this && g.name == n)?.transform;
    }

    public class MonoBehaviour : Component
    {
        internal const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        bool started;

        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var behaviours = Running<MonoBehaviour>();
            foreach (var b in behaviours)
            {
                if (!b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
                b.Call("Update");
            }
            foreach (var r in Running<Rigidbody>())
            {
                r.velocity.y -= 9.81f * deltaTime;
                r.transform.position += r.velocity * deltaTime;
            }
            foreach (var b in behaviours)
                b.Call("LateUpdate");
            foreach (var d in doomed.Where(d => d.time <= Time.time).ToList())
            {
                doomed.Remove(d);
                GameObject.scene.RemoveAll(g => g.transform.IsChildOf(d.obj.transform));
            }
        }

        static List<T> Running<T>() => GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        internal void Call(string method, params object[] args) => GetType().GetMethod(method, All)?.Invoke(this, args);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public void AddForce(Vector3 force) => velocity += force * 0.02f;
    }

    public class CharacterController : Component
    {
        // Stops at the floor.
        public void Move(Vector3 motion)
        {
            var p = transform.position + motion;
            transform.position = new Vector3(p.x, MathF.Max(p.y, 0), p.z);
        }
    }

    public class Animator : Component
    {
        public Dictionary<string, object> parameters = new();
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
    }

    public class TextMesh : Component
    {
        public string text;
    }
}
