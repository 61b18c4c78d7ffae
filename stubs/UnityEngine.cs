// Stand-in for the Unity engine's UnityEngine namespace, which no registry serves. It holds only
// the members that src/ calls, plus PlayerLoop, the little a host needs to build a scene and run
// its frames. Nothing is drawn or played: what a screen or speaker would show is written to
// standard output, a line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; } = "";
        internal bool destroyed;

        // Unity's rule: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.destroyed;
            bool bGone = b is null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            PlayerLoop.Print(clone.name, "spawned at " + position);
            return clone;
        }

        /// <summary>As in Unity, the object goes at the end of the frame, so until then it is still found.</summary>
        public static void Destroy(Object obj)
        {
            PlayerLoop.destroying.Add(obj);
        }
    }

    /// <summary>
    /// The host's side of the stand-in: the live objects, the frames and the clock.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroying = new List<Object>();

        /// <summary>Empties the scene and sets the clock, the input and the event listener back.</summary>
        public static void Reset()
        {
            scene.Clear();
            started.Clear();
            coroutines.Clear();
            destroying.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Input.Press(null, "");
            Input.mousePosition = new Vector3();
            Unity.VisualScripting.CustomEvent.listener = null;
        }

        /// <summary>An object kept out of the scene, as a prefab is: only its clones are found.</summary>
        public static GameObject Prefab(string name, string tag = "Untagged")
        {
            GameObject prefab = new GameObject(name) { tag = tag };
            scene.Remove(prefab);
            return prefab;
        }

        /// <summary>
        /// Runs one frame: Start on each behaviour not yet started, then every Update, then the
        /// coroutines that are done waiting, then the destroys, then the coroutines waiting for the
        /// end of the frame. The key set with Input.Press counts for this frame only.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            // Coroutines started in this frame waited for nothing yet.
            List<Coroutine> waiting = coroutines.ToList();
            List<MonoBehaviour> behaviours = scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => started.Add(b)))
            {
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b != null))
            {
                Call(behaviour, "Update");
            }
            foreach (Coroutine coroutine in waiting)
            {
                if (coroutine.owner == null || (coroutine.IsDone() && !coroutine.Step()))
                {
                    coroutines.Remove(coroutine);
                }
            }
            foreach (Object obj in destroying)
            {
                if (obj is GameObject gameObject)
                {
                    scene.Remove(gameObject);
                    gameObject.components.ForEach(c => c.destroyed = true);
                }
                obj.destroyed = true;
            }
            destroying.Clear();
            foreach (Coroutine coroutine in coroutines.Where(c => c.endOfFrame).ToList())
            {
                if (coroutine.owner == null || !coroutine.Step())
                {
                    coroutines.Remove(coroutine);
                }
            }
            Input.Press(null, "");
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            if (behaviour == null) return;
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(behaviour, null);
        }

        internal static void Print(string source, string what)
        {
            Console.WriteLine("[" + source + "] " + what);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        public Transform transform => (Transform)components[0];

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            PlayerLoop.scene.Add(this);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>A RectTransform takes the place of the Transform, as on a UI element.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform && components.Count > 0)
            {
                components[0] = component;
            }
            else
            {
                components.Add(component);
            }
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return PlayerLoop.scene.FirstOrDefault(o => o.tag == tag);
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

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the named method's coroutine at once up to its first yield, then once a frame.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Coroutine coroutine = new Coroutine(this, (IEnumerator)method.Invoke(this, null));
            if (coroutine.Step())
            {
                PlayerLoop.coroutines.Add(coroutine);
            }
            return coroutine;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        float resumeAt;
        Func<bool> until;
        internal bool endOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool IsDone() => !endOfFrame && Time.time >= resumeAt && (until == null || until());

        /// <summary>Runs up to the next yield; false once the routine has ended.</summary>
        internal bool Step()
        {
            if (!routine.MoveNext()) return false;
            resumeAt = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            until = (routine.Current as WaitUntil)?.predicate;
            endOfFrame = routine.Current is WaitForEndOfFrame;
            return true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
    }

    public class RectTransform : Transform
    {
        Vector3 local;

        public Vector3 localPosition
        {
            get => local;
            set
            {
                local = value;
                PlayerLoop.Print(gameObject.name, "moved to " + value);
            }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1920;
        public int pixelHeight = 1080;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>For an orthographic camera: z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (screen.x - pixelWidth / 2f) * unitsPerPixel, centre.y + (screen.y - pixelHeight / 2f) * unitsPerPixel, centre.z + screen.z);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            PlayerLoop.Print(gameObject.name, "sound " + clip?.name);
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
            PlayerLoop.Print(gameObject.name, "animator trigger " + name);
        }
    }

    public enum KeyCode
    {
        None,
        Space
    }

    public static class Input
    {
        static string key;

        public static bool anyKeyDown => key != null;
        public static string inputString { get; private set; } = "";
        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// Sets the key pressed in the next frame, by Unity's key name ("a", "space", "return",
        /// "backspace", "delete", "escape"), and the text it types; null for no key.
        /// </summary>
        public static void Press(string keyName, string text)
        {
            key = keyName;
            inputString = text;
        }

        public static bool GetKeyDown(string name) => key == name;
        public static bool GetKeyDown(KeyCode code) => code.ToString().ToLowerInvariant() == key;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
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
        static readonly System.Random random = new System.Random();

        /// <summary>The maximum is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }

        /// <summary>The maximum is included.</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = random.Next(1 << 24) / (float)((1 << 24) - 1);
            return minInclusive + t * (maxInclusive - minInclusive);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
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

        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360;
            double length = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            float s = (float)(Math.Sin(half) / length);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        /// <summary>Spherical interpolation along the shorter arc, with t clamped to 0..1.</summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            float sign = dot < 0 ? -1 : 1;
            dot = Math.Min(1, Math.Abs(dot));
            double angle = Math.Acos(dot);
            double wa = 1 - t, wb = t;
            if (angle > 1e-6)
            {
                wa = Math.Sin((1 - t) * angle) / Math.Sin(angle);
                wb = Math.Sin(t * angle) / Math.Sin(angle);
            }
            wb *= sign;
            return new Quaternion((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
        }
    }
}

namespace UnityEngine.WSA
{
    // Declared only so that `using UnityEngine.WSA;` resolves; nothing in src/ uses this namespace.
    internal static class Placeholder
    {
    }
}
