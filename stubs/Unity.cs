// Stand-in for the Unity engine: only what src/ calls, plus Engine, the host's part (build a scene, play frames).
// It runs the scripts' messages, coroutines and Invoke as Unity would; there is no renderer, physics or audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const double step = 0.02;
        public static string sceneAsked;
        static bool dropping;

        public static void NewScene()
        {
            Drop();
            sceneAsked = null;
        }

        static void Drop()
        {
            GameObject.all.Clear();
            dropping = false;
        }

        public static void Load(object scene)
        {
            sceneAsked = scene.ToString();
            dropping = true;
        }

        public static void Play(double seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / step)); i > 0; i--)
                Frame();
        }

        static void Frame()
        {
            double dt = step * Time.timeScale;
            Time.deltaTime = (float)dt;
            Time.now += dt;
            Each(b => { if (!b.awake) b.Wake(); });
            Each(b => { if (b.enabled && !b.started) { b.started = true; b.Call("Start"); } });
            Each(b => { if (b.enabled) b.Call("Update"); });
            Each(b => b.Tick());
            Each(b => { if (b.enabled) b.Call("LateUpdate"); });
            if (dropping)
                Drop();
        }

        static void Each(Action<MonoBehaviour> f)
        {
            foreach (var g in GameObject.all.ToArray())
                if (g.activeInHierarchy)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour m) f(m);
        }
    }

    public class GameObject
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string name, tag = "Untagged";
        public Transform transform;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unity runs Awake and OnEnable inside AddComponent on an active object; here they wait
        /// for the next frame or for SetActive.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            foreach (var f in typeof(T).GetFields())
                if (f.GetValue(c) == null && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components)
                if (c is T t) return t;
            return null;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Activated(value);
        }

        void Activated(bool on)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour m) { if (on) m.Wake(); else m.Sleep(); }
            for (int i = 0; i < transform.childCount; i++)
                if (transform.GetChild(i).gameObject.active) transform.GetChild(i).gameObject.Activated(on);
        }

        /// <summary>
        /// A method that no component has is skipped silently here, while Unity by default logs an
        /// error for a message with no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (activeInHierarchy)
                foreach (var c in components.ToArray())
                    if (c is MonoBehaviour m) m.Call(methodName, value);
        }

        public static GameObject Find(string name) => all.Find(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// An unknown tag just gives null here, where Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => all.Find(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine { public IEnumerator e; public double at; public bool invoke; }
        List<Routine> routines = new List<Routine>();
        internal bool awake, started;

        public static void print(object message) => Debug.Log(message);

        public void StartCoroutine(IEnumerator routine) => Run(new Routine { e = routine });
        public void StopAllCoroutines() => routines.RemoveAll(r => !r.invoke);
        public void Invoke(string methodName, float time) => Run(new Routine { e = Later(methodName, time), invoke = true });

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }

        void Run(Routine r)
        {
            routines.Add(r);
            Step(r);
        }

        void Step(Routine r)
        {
            try
            {
                if (r.e.MoveNext()) r.at = Time.now + ((r.e.Current as WaitForSeconds)?.seconds ?? 0);
                else routines.Remove(r);
            }
            catch (Exception x)
            {
                routines.Remove(r);
                Debug.Log(x.GetType().Name + ": " + x.Message);
            }
        }

        internal void Tick()
        {
            foreach (var r in routines.ToArray())
                if (routines.Contains(r) && Time.now >= r.at - 1e-6) Step(r);
        }

        internal void Wake()
        {
            if (!awake) { awake = true; Call("Awake"); }
            if (enabled) Call("OnEnable");
        }

        internal void Sleep()
        {
            if (!awake) return;
            routines.RemoveAll(r => !r.invoke);
            if (enabled) Call("OnDisable");
        }

        internal void Call(string name, params object[] args)
        {
            var m = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                if (m.Invoke(this, m.GetParameters().Length == 0 ? null : args) is IEnumerator e) StartCoroutine(e);
            }
            catch (TargetInvocationException x)
            {
                Debug.Log(x.InnerException.GetType().Name + ": " + x.InnerException.Message);
            }
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => _parent;
            // Setting parent keeps localPosition and localRotation, so the world pose moves, while
            // Unity's parent setter keeps the world pose instead.
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        internal static double now;
        /// <summary>
        /// deltaTime is always 0.02 times timeScale, set once per frame here; in Unity it follows
        /// real frame time.
        /// </summary>
        public static float timeScale = 1, deltaTime;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory only and are lost when the process ends, while Unity saves them to
        /// disk.
        /// </summary>
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Debug
    {
        public static List<string> logged = new List<string>();

        public static void Log(object message)
        {
            Console.WriteLine(message);
            logged.Add(message?.ToString());
        }
    }

    public static class Application
    {
        public static int loadedLevel;
        /// <summary>
        /// Only records the scene and clears the current objects at the end of the frame. Unlike
        /// Unity, no scene is loaded, loadedLevel stays unchanged, and no OnDisable or OnDestroy
        /// runs.
        /// </summary>
        public static void LoadLevel(string name) => Engine.Load(name);
        public static void LoadLevel(int index) => Engine.Load(index);
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only logs the clip's name, where Unity plays the sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Debug.Log(gameObject.name + " plays " + clip?.name);
    }

    /// <summary>
    /// No physics runs here, so unlike Unity, OnTriggerEnter never arises by itself; a script gets
    /// it only through SendMessage.
    /// </summary>
    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Animator : Behaviour { }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
        public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        // Unity's order: about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            Func<float, float> s = d => (float)Math.Sin(d * Math.PI / 360), c = d => (float)Math.Cos(d * Math.PI / 360);
            return new Quaternion(0, s(y), 0, c(y)) * new Quaternion(s(x), 0, 0, c(x)) * new Quaternion(0, 0, s(z), c(z));
        }

        public static Quaternion LookRotation(Vector3 f) => Euler(
            (float)(Math.Atan2(-f.y, Math.Sqrt(f.x * f.x + f.z * f.z)) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        /// <summary>
        /// Defaults to all zeros, where Unity's Image starts white.
        /// </summary>
        public Color color;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(l => l());
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
    }
}
