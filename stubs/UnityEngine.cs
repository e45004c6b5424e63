// Stand-in for the Unity engine: the members that src/, ApplyDamage and the host call, doing the
// engine's work in memory with no rendering, physics or sound. Engine is the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new();
        public static string Loaded;
        internal static readonly List<GameObject> objects = new();
        // Invokes and coroutine steps, each due after a frame and an amount of scaled time.
        internal static readonly List<(MonoBehaviour behaviour, Action action, long frame, double due)> timers = new();
        internal static AsyncOperation pending;
        internal static long frame;

        // Start, Update, due Invokes and coroutine steps, LateUpdate; then Destroy and a due load.
        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            foreach (var b in Behaviours().Where(b => !b.started && b.Alive))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Behaviours()) Call(b, "Update");
            // Unity keeps a disabled script's coroutines running; here a due Invoke or coroutine
            // step stays in the list and waits until its behaviour is enabled and shown again.
            foreach (var t in timers.ToList().Where(t => t.frame < frame && Time.now >= t.due - 1e-4 && t.behaviour.Alive))
            {
                timers.Remove(t);
                t.action();
            }
            foreach (var b in Behaviours()) Call(b, "LateUpdate");
            objects.RemoveAll(g => g.Doomed);
            if (pending == null) return;
            // Unlike Unity's background load, progress rises 0.3 a frame up to 0.9 and the scene
            // swaps on the next frame: from LoadSceneAsync that is 0.3, 0.6, 0.9 and then the
            // load, while LoadLevel starts at 0.9 and loads at the end of the next frame.
            if (pending.progress < 0.9f)
            {
                pending.progress = Math.Min(0.9f, pending.progress + 0.3f);
                return;
            }
            var load = pending;
            pending = null;
            objects.Clear();
            timers.Clear();
            Loaded = load.scene;
            Scenes[load.scene]();
            load.progress = 1;
            load.isDone = true;
        }

        static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();

        internal static void Call(MonoBehaviour b, string method)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m != null && b.Alive) Run(() => m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null));
        }

        // As in the engine, an exception in a script is logged and the game goes on.
        internal static void Run(Action action)
        {
            try { action?.Invoke(); }
            catch (Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message); }
        }
    }

    public class Object
    {
        public string name;

        public static void Destroy(GameObject obj) => obj.destroyed = true;

        /// <summary>
        /// Unity copies every component and child along with the active state; this copy gets only
        /// the name with (Clone) and the tag, and it is always shown, even when the original is
        /// hidden.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static T[] FindObjectsOfType<T>() => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.parts).OfType<T>().ToArray();

        // An object that has left the scene equals null, as the scripts' Instance checks expect.
        static bool Gone(Object o) => o is GameObject g ? !Engine.objects.Contains(g) : o is Component c ? Gone(c.gameObject) : o is null;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Gone(a) && Gone(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> parts = new();
        internal bool destroyed;
        bool active = true;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool Doomed => destroyed || transform.parent is not null && transform.parent.gameObject.Doomed;
        /// <summary>
        /// Unity calls OnEnable or OnDisable on the object's scripts here; this stub only sets the
        /// flag.
        /// </summary>
        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Unity runs a new script's Awake and OnEnable here; this stub runs neither, and Frame
        /// later gives the script only Start, Update and LateUpdate.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var part = new T { gameObject = this };
            parts.Add(part);
            return part;
        }

        public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool Alive => this != null && enabled && gameObject.activeInHierarchy && !gameObject.Doomed;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);
        public void Invoke(string methodName, float time) => Engine.timers.Add((this, () => Engine.Call(this, methodName), Engine.frame, Time.now + time));

        // Runs to the first yield; null resumes the next frame, WaitForSeconds after its scaled time.
        public void StartCoroutine(IEnumerator routine)
        {
            bool more = false;
            Engine.Run(() => more = routine.MoveNext());
            if (more) Engine.timers.Add((this, () => StartCoroutine(routine), Engine.frame, Time.now + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Transform parent;

        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 eulerAngles => rotation.eulerAngles;
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
    }

    public class Collider : Component { }

    public class AudioSource : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress;
        public bool isDone;
        internal void Ready() => progress = 0.9f;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        internal static double now;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new();
        public static void SetString(string key, string value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out var value) ? value : "";
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Unity also ends the player; this stub only raises quitting.
        /// </summary>
        public static void Quit() => quitting?.Invoke();

        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadSceneAsync(name)?.Ready();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static float Distance(Vector3 a, Vector3 b) => new N.Vector3(a.x - b.x, a.y - b.y, a.z - b.z).Length();
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        const float Rad = MathF.PI / 180;
        N.Quaternion q;
        Quaternion(N.Quaternion q) => this.q = q;

        // Turns about z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
        public static Quaternion LookRotation(Vector3 forward) => Euler(-MathF.Asin(forward.y / Vector3.Distance(forward, new Vector3())) / Rad, MathF.Atan2(forward.x, forward.z) / Rad, 0);
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));

        public static Vector3 operator *(Quaternion rotation, Vector3 v)
        {
            var turned = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), rotation.q);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 forward = this * new Vector3(0, 0, 1), right = this * new Vector3(1, 0, 0), up = this * new Vector3(0, 1, 0);
                if (MathF.Abs(forward.y) > 0.9999f) return Degrees(MathF.CopySign(MathF.PI / 2, -forward.y), MathF.Atan2(-right.z, right.x), 0);
                return Degrees(MathF.Asin(-forward.y), MathF.Atan2(forward.x, forward.z), MathF.Atan2(right.y, up.y));
            }
        }

        static Vector3 Degrees(float x, float y, float z) => new Vector3(Degrees(x), Degrees(y), Degrees(z));
        /// <summary>
        /// Unity doesn't round; here each angle is rounded to 0.001 degree and wrapped into [0,
        /// 360), so -90 gives 270.
        /// </summary>
        static float Degrees(float radians) => (MathF.Round(radians / Rad, 3) % 360 + 360) % 360;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public event Action onClick;

        // Calls the listeners only while the button is enabled and shown.
        public bool Click()
        {
            if (!Alive) return false;
            Engine.Run(onClick);
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Engine.Scenes.ContainsKey(sceneName))
            {
                Debug.Log($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            return Engine.pending = new AsyncOperation { scene = sceneName };
        }
    }
}
