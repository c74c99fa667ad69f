// Stand-in for the Unity engine, not Unity's code: the objects, scripts and frame loop that the
// game's scripts run on, with Unity's names and only the members that the scripts, the example and
// the tests call. Engine is the host's side: it runs the frames that Unity would run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal double destroyAt = double.MaxValue;

        public static implicit operator bool(Object o) => o != null && !(o is Component c ? c.gameObject : o).destroyed;

        public static void Destroy(Object obj, float t = 0f) => obj.destroyAt = Math.Min(obj.destroyAt, Engine.time + t);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.components.Clear();
            foreach (var c in original.components)
            {
                // The shallow copy keeps references to the original's objects and its started
                // flag, whereas Unity remaps references inside the copied hierarchy and runs Start
                // on each new script.
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            SceneManager.GetActiveScene().objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Only the flag changes here, whereas Unity also calls OnEnable or OnDisable on the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag) => this.tag == tag;

        // Calls the method on every script of the object, private ones too; false when none has it.
        public bool SendMessage(string methodName, object value = null) =>
            components.OfType<MonoBehaviour>().Count(b => b.Call(methodName, value)) > 0;

        public static GameObject Find(string name) =>
            SceneManager.GetActiveScene().objects.FirstOrDefault(g => g.activeSelf && g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) =>
            SceneManager.GetActiveScene().objects.FirstOrDefault(g => g.activeSelf && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.Schedule(this, time, () => Call(methodName, null));

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.Schedule(this, (routine.Current as WaitForSeconds)?.seconds ?? 0f, () => StartCoroutine(routine));
            }
        }

        internal bool Call(string methodName, object value)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return m != null;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public static class Engine
    {
        internal static double time;
        static readonly List<(double when, MonoBehaviour owner, Action action)> timers = new();

        internal static void Schedule(MonoBehaviour owner, float seconds, Action action) => timers.Add((time + seconds, owner, action));

        // One frame: Start once (for a loaded scene's scripts, as soon as it is built), then Update, on
        // each enabled script of an active object; then the waits that are due, the frame's forces, EndFrame.
        public static void Frame(float axis = 0f, params KeyCode[] keys)
        {
            Input.axis = axis;
            Input.keys = keys;
            var objects = SceneManager.GetActiveScene().objects.ToList();
            StartScripts(objects);
            foreach (var b in Scripts(objects))
            {
                b.Call("Update", null);
            }
            Input.keys = new KeyCode[0];
            time += 0.02 * Time.timeScale;
            foreach (var t in timers.Where(t => t.when <= time + 1e-6).ToList())
            {
                timers.Remove(t);
                if (t.owner)
                {
                    t.action();
                }
            }
            foreach (var rb in objects.SelectMany(g => g.components.OfType<Rigidbody2D>()))
            {
                rb.velocity += rb.force * 0.02f;
                rb.force = default;
            }
            EndFrame();
        }

        static IEnumerable<MonoBehaviour> Scripts(List<GameObject> objects) => objects.Where(g => g.activeSelf && !g.destroyed)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled);

        internal static void StartScripts(List<GameObject> objects)
        {
            foreach (var b in Scripts(objects).Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start", null);
            }
        }

        // What Unity does at the end of a frame: the destroys that are due, then a scene load.
        public static void EndFrame()
        {
            var scene = SceneManager.GetActiveScene();
            foreach (var g in scene.objects.Where(g => g.destroyAt <= time + 1e-6).ToList())
            {
                g.destroyed = true;
                scene.objects.Remove(g);
            }
            SceneManager.Load();
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// Fixed at 0.02 s of game time per frame, whereas Unity measures the real frame time.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public enum KeyCode { Space, E, Escape }

    public static class Input
    {
        internal static float axis;
        internal static KeyCode[] keys = new KeyCode[0];
        /// <summary>
        /// The axis name is ignored and the value is not smoothed, whereas Unity reads the named
        /// axis from its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axis;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool anyKeyDown => keys.Length > 0;
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        public string name;
        public readonly List<GameObject> objects = new List<GameObject>();
    }

    public static class SceneManager
    {
        static Scene active = new Scene();
        static string pending;
        /// <summary>
        /// Carries only the scene, whereas Unity's event also passes the LoadSceneMode.
        /// </summary>
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void Load()
        {
            if (pending == null)
            {
                return;
            }
            active.objects.ForEach(g => g.destroyed = true);
            active = new Scene { name = pending };
            pending = null;
            sceneLoaded?.Invoke(active);
            Engine.StartScripts(active.objects.ToList());
        }
    }
}

namespace UnityEngine.UIElements
{
}
