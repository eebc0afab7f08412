// A stand-in for the Unity engine, which cannot be had here: not Unity itself, only the members of
// UnityEngine and UnityEngine.UI that the scripts call, and enough engine (frames, Start/Update,
// coroutines, trigger overlaps, a raycast from a click, input) for them to run as they would in Unity.
// Engine, Input.Click and Collider.size are the host's side, used by the start that builds the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };

        // Turns +z to forward: a turn about y (yaw), then about x (pitch), so that up stays up.
        public static Quaternion LookRotation(Vector3 forward)
        {
            double length = Math.Sqrt(forward.x * forward.x + forward.y * forward.y + forward.z * forward.z);
            if (length == 0) return identity;
            double yaw = Math.Atan2(forward.x, forward.z) / 2, pitch = Math.Asin(-forward.y / length) / 2;
            return new Quaternion
            {
                x = (float)(Math.Cos(yaw) * Math.Sin(pitch)), y = (float)(Math.Sin(yaw) * Math.Cos(pitch)),
                z = (float)(-Math.Sin(yaw) * Math.Sin(pitch)), w = (float)(Math.Cos(yaw) * Math.Cos(pitch))
            };
        }
    }

    public class Object
    {
        public string name;

        // Clones the object and its components at the given place.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.localScale = original.transform.localScale;
            // Unity also clones the original's children; this stub clones no child objects.
            foreach (Component component in original.components.Skip(1)) // all but its Transform
            {
                clone.Add((Component)component.MemberwiseClone());
            }
            return clone;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Unity calls Awake and OnEnable as a component is added; this stub never calls either,
        /// only Start on the next frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();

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
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        public void SetParent(Transform parent) => this.parent = parent;
    }

    // A box of the given size about the object's position.
    public class Collider : Component
    {
        public Vector3 size;

        // Two boxes overlap when they cross in x and z, whatever their height: there is no gravity here.
        internal bool Overlaps(Vector3 position, Vector3 size) =>
            Math.Abs(transform.position.x - position.x) * 2 < this.size.x + size.x &&
            Math.Abs(transform.position.z - position.z) * 2 < this.size.z + size.z;
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        /// <summary>
        /// Unity's material getter hands back a per-renderer copy named with " (Instance)"; this
        /// stub returns the field as set.
        /// </summary>
        public Material material;
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    // The camera looks straight down: a screen point (x, y) lies over the world point (x, z) from the camera.
    public class Camera : Component
    {
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault();
        public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = transform.position + new Vector3(position.x, 0, position.y) };
    }

    public static class Physics
    {
        const int IgnoreRaycast = 2;

        // A ray falls straight down: it hits the highest box below its origin, passing over the Ignore Raycast layer.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            // The Ray has no direction here, so every ray falls straight down; Unity casts along
            // the ray's direction.
            hit = new RaycastHit
            {
                collider = Engine.colliders()
                    .Where(c => c.gameObject.layer != IgnoreRaycast && c.transform.position.y < ray.origin.y && c.Overlaps(ray.origin, new Vector3(0, 0, 0)))
                    .OrderByDescending(c => c.transform.position.y + c.size.y / 2).FirstOrDefault()
            };
            return hit.collider != null;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        static int? pressed, down;

        public static bool GetMouseButtonDown(int button) => down == button;

        // Host side: a click made now is down for exactly the next frame, 0 the left button and 1 the right.
        public static void Click(int button, Vector3 position)
        {
            pressed = button;
            mousePosition = position;
        }

        internal static void NextFrame()
        {
            down = pressed;
            pressed = null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal int frame;
        internal double time = -1;
        internal bool stopped;
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(routine);
        public void StopCoroutine(Coroutine routine) => Engine.Stop(routine);
    }

    // The host's side: the scene's objects and the frame loop that Unity runs.
    public static class Engine
    {
        const double step = 0.02; // simulated seconds a frame
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int frame;
        static double time;

        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            started.Clear();
            touching.Clear();
            frame = 0;
            time = 0;
        }

        // Runs frames until three in a row have nothing waiting on time: all that was set going is done.
        public static void Run()
        {
            for (int idle = 0; idle < 3; idle = coroutines.Any(c => c.time >= 0) ? 0 : idle + 1)
            {
                Frame();
            }
        }

        // One frame as Unity runs it: new scripts' Start, trigger overlaps, every Update, then the coroutines due.
        static void Frame()
        {
            time = ++frame * step;
            Input.NextFrame();
            foreach (MonoBehaviour script in behaviours().Where(started.Add).ToList()) Send(script, "Start");
            List<Collider> all = colliders().ToList();
            for (int a = 0; a < all.Count; a++)
            {
                for (int b = a + 1; b < all.Count; b++)
                {
                    bool overlap = all[a].Overlaps(all[b].transform.position, all[b].size);
                    // Unity sends trigger messages only when a collider is a trigger and a
                    // Rigidbody is involved; this stub sends them for any two overlapping boxes.
                    if (overlap ? !touching.Add((all[a], all[b])) : !touching.Remove((all[a], all[b]))) continue;
                    string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
                    foreach (MonoBehaviour script in all[a].gameObject.components.OfType<MonoBehaviour>()) Send(script, message, all[b]);
                    foreach (MonoBehaviour script in all[b].gameObject.components.OfType<MonoBehaviour>()) Send(script, message, all[a]);
                }
            }
            foreach (MonoBehaviour script in behaviours().ToList()) Send(script, "Update");
            foreach (Coroutine due in coroutines.Where(c => c.time < 0 ? c.frame < frame : c.time <= time + 1e-6).ToList())
            {
                if (!due.stopped) Step(due);
            }
        }

        internal static IEnumerable<Collider> colliders() => objects.SelectMany(o => o.components.OfType<Collider>());
        static IEnumerable<MonoBehaviour> behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>());

        // Calls a script's message by name, as Unity does, private or not.
        static void Send(MonoBehaviour script, string message, params object[] args) =>
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);

        internal static Coroutine Start(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void Stop(Coroutine coroutine)
        {
            coroutine.stopped = true;
            coroutines.Remove(coroutine);
        }

        // Runs a coroutine to its next yield: null resumes next frame, WaitForSeconds once that much time has passed.
        static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext() || coroutine.stopped)
            {
                Stop(coroutine);
                return;
            }
            coroutine.frame = frame;
            coroutine.time = coroutine.routine.Current is WaitForSeconds wait ? time + wait.seconds : -1;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
