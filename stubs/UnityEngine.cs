// Stand-in for the Unity engine (the host, not rebuilt): only the members the game's scripts, the
// example and the tests call. No rendering; physics is box raycasts and rigidbodies moving by velocity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The frame loop that Unity runs; the host calls Frame and Reset.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<(IEnumerator routine, bool endOfFrame, int frame)> waiting = new List<(IEnumerator, bool, int)>();
        static int frameCount;

        public static void Frame()
        {
            foreach (var c in components.ToList().Where(c => !c.started && c.live))
            {
                c.started = true;
                c.Call("Start");
            }
            foreach (var c in components.ToList().Where(c => c.started && c.live))
                c.Call("Update");
            foreach (var w in waiting.ToList().Where(w => w.endOfFrame || w.frame < frameCount))
            {
                waiting.Remove(w);
                Run(w.routine);
            }
            foreach (var body in components.OfType<Rigidbody>().Where(b => b.live))
                body.transform.position += body.velocity * Time.deltaTime;
            Time.time += Time.deltaTime;
            frameCount++;
            Input.Clear();
        }

        public static void Reset()
        {
            objects.Clear();
            components.Clear();
            waiting.Clear();
            Time.time = 0f;
            Input.Clear();
            Application.quitting = false;
        }

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((routine, routine.Current is WaitForEndOfFrame, frameCount));
        }
    }

    public class Object
    {
        public string name;
        internal bool gone;

        public static implicit operator bool(Object o) => (object)o != null && !o.gone;

        /// <summary>Copies the whole GameObject at that place; returns the copy or its matching component.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var copy = new GameObject(source.name + "(Clone)") { activeSelf = source.activeSelf };
            copy.components.Clear();
            foreach (var c in source.components)
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                clone.started = false;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var c in copy.components)
                copy.Join(c);
            return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
        }

        /// <summary>
        /// Destruction takes effect at once here; Unity destroys the object only after the current
        /// Update loop.
        /// </summary>
        public static void Destroy(Object o)
        {
            o.gone = true;
            if (o is Component component)
                component.gameObject.components.Remove(component);
            else if (Engine.objects.Remove((GameObject)o))
                ((GameObject)o).components.ForEach(c => c.gone = true);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            components.Add(new Transform { gameObject = this });
        }

        /// <summary>
        /// Inactive objects are found too, unlike Unity, which returns only active ones.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Join(c);
            return c;
        }

        internal void Join(Component c)
        {
            Engine.components.Add(c);
            // Awake runs even on an inactive object here; Unity delays Awake until the object is
            // first activated.
            c.Call("Awake");
            if (activeSelf)
                c.Call("OnEnable");
        }

        public void SetActive(bool value)
        {
            // Deactivating calls nothing here, where Unity calls OnDisable.
            bool enabling = value && !activeSelf;
            activeSelf = value;
            if (enabling)
                foreach (var c in components)
                    c.Call("OnEnable");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        /// <summary>Not destroyed and on an active object: what the frame loop, raycasts and Camera.main see.</summary>
        internal bool live => gameObject.activeSelf && !gone;

        public Transform transform => gameObject.transform;
        public AudioSource audio => GetComponent(typeof(AudioSource)) as AudioSource;
        public Animation animation => GetComponent(typeof(Animation)) as Animation;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        /// <summary>
        /// options is ignored and children are not reached; Unity also sends to children and, with
        /// RequireReceiver, logs an error when no component has the method.
        /// </summary>
        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            foreach (var c in gameObject.components.ToList())
                c.Call(methodName);
        }

        /// <summary>Calls a script's message by name; as in Unity, an exception in it is logged and the frame goes on.</summary>
        internal void Call(string method)
        {
            try
            {
                GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes)?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
        public void StartCoroutine_Auto(IEnumerator routine) => Engine.Run(routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Stored angles are returned as they are, so repeated Rotate calls can go past 360; Unity
        /// returns angles from 0 to 360.
        /// </summary>
        public Vector3 localEulerAngles { get => rotation.eulerAngles; set => rotation.eulerAngles = value; }

        public Vector3 forward
        {
            get
            {
                double x = rotation.eulerAngles.x * Math.PI / 180, y = rotation.eulerAngles.y * Math.PI / 180;
                return new Vector3((float)(Math.Sin(y) * Math.Cos(x)), (float)-Math.Sin(x), (float)(Math.Cos(y) * Math.Cos(x)));
            }
        }

        public void Rotate(Vector3 eulerAngles) => rotation.eulerAngles += eulerAngles;
    }

    /// <summary>Keeps Euler angles in degrees.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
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

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1f / magnitude) : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Color
    {
        public static Color red => new Color();
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do
                    v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                while (v.magnitude > 1f);
                return v;
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// This is a fixed step of 1/60 s; in Unity it is the measured frame time.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// This draws nothing; Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>An axis-aligned box: the object's position ± localScale/2.</summary>
    public class Collider : Component
    {
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);

        /// <summary>The nearest active collider that the ray enters within distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit { distance = distance };
            bool found = false;
            foreach (var c in Engine.components.OfType<Collider>().Where(c => c.live))
            {
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                Vector3 p = c.transform.position, s = c.transform.localScale;
                float[] lo = { p.x - s.x / 2, p.y - s.y / 2, p.z - s.z / 2 }, hi = { p.x + s.x / 2, p.y + s.y / 2, p.z + s.z / 2 };
                float enter = 0f, exit = float.PositiveInfinity;
                int axis = -1;
                float sign = 0f;
                for (int i = 0; i < 3; i++)
                {
                    if (d[i] == 0f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i])
                            exit = -1f;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    if (Math.Min(t1, t2) > enter)
                    {
                        enter = Math.Min(t1, t2);
                        axis = i;
                        sign = d[i] > 0 ? -1f : 1f;
                    }
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (axis < 0 || enter > exit || enter >= hitInfo.distance)
                    continue;
                var normal = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
                hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * enter, normal = normal, distance = enter };
                found = true;
            }
            return found;
        }
    }

    /// <summary>Moved by the engine each frame by velocity × deltaTime; no gravity, no collisions.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public void AddForce(Vector3 force) => velocity += force;
    }

    /// <summary>Orthographic, looking along its transform's forward.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth => 800;
        public int pixelHeight => 480;

        /// <summary>
        /// This returns the first live camera, whatever its tag; Unity's Camera.main needs the
        /// MainCamera tag.
        /// </summary>
        public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c.live);

        public Ray ScreenPointToRay(Vector3 position)
        {
            float unit = 2f * orthographicSize / pixelHeight;
            var offset = new Vector3((position.x - pixelWidth / 2f) * unit, (position.y - pixelHeight / 2f) * unit, 0f);
            return new Ray(transform.position + offset, transform.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / pixelHeight;
            Vector3 offset = position - transform.position;
            return new Vector3(offset.x / unit + pixelWidth / 2f, offset.y / unit + pixelHeight / 2f, 0f);
        }
    }

    public enum KeyCode
    {
        None,
        Escape,
        Mouse0,
        Mouse1,
        R,
    }

    /// <summary>The host sets the pointer and releases a button or presses a key for the next frame only.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static bool released;
        static KeyCode pressed;

        public static void Release(Vector3 position)
        {
            mousePosition = position;
            released = true;
        }

        public static void Press(KeyCode key) => pressed = key;
        public static bool GetMouseButtonUp(int button) => released && button == 0;
        public static bool GetKeyDown(KeyCode key) => key == pressed;

        internal static void Clear()
        {
            released = false;
            pressed = KeyCode.None;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// playOnAwake is never read here; Unity starts the clip on awake when it is set.
        /// </summary>
        public bool playOnAwake = true;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        float end = -1f;

        public bool isPlaying => clip && Time.time < end;
        public void Play() => end = Time.time + (clip ? clip.length : 0f);
        public void Stop() => end = -1f;
        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public AnimationClip[] clips = new AnimationClip[0];
        AnimationClip playing;
        public float playedAt = -1f;

        public void Play() => Play(clip.name);

        public void Play(string animation)
        {
            if (!IsPlaying(animation))
                Rewind(animation);
        }

        public bool IsPlaying(string animation) => playing && playing.name == animation && Time.time < playedAt + playing.length;

        public void Rewind(string animation)
        {
            // Rewind also starts the named clip playing here; Unity's Rewind only resets its time.
            playing = clips.Append(clip).First(c => c && c.name == animation);
            playedAt = Time.time;
        }
    }

    public class LineRenderer : Component
    {
        readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class GUISkin : Object
    {
    }

    /// <summary>Kept in a file in the working directory, so values last from one launch to the next.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(file);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
    }

    public static class Application
    {
        public static bool quitting;
        public static string loadedLevelName = "";
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// This only raises the flag that the host loop reads; Unity closes the player.
        /// </summary>
        public static void Quit() => quitting = true;
        /// <summary>
        /// This only records the name; Unity loads that scene, while here the host builds scenes
        /// itself.
        /// </summary>
        public static void LoadLevel(string name) => loadedLevelName = name;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public class WaitForEndOfFrame
    {
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver,
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored, so nothing is added; Unity adds the required component.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }
}
