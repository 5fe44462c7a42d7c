// A plain stand-in for the Unity engine: the world, one frame of the player loop, scenes, time, input,
// the cursor, the application, the log and JSON. Host is what the host's part calls to drive it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(GameObject target, float time)> doomed = new List<(GameObject, float)>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static Scene active;
        internal static int? pending;
        static bool building;

        // Registers a scene in build order, with the code that builds its objects.
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        // Keeps an object and its children out of play, as a prefab.
        public static GameObject Prefab(GameObject prefab)
        {
            foreach (var o in prefab.Tree())
            {
                objects.Remove(o);
            }
            return prefab;
        }

        // Runs frames: due Starts, FixedUpdate, the physics step, Update, then due Invokes, due Destroys and a
        // pending scene load.
        public static void Frame(int count = 1)
        {
            for (int n = 0; n < count; n++)
            {
                foreach (var b in Live().Where(b => !b.started))
                {
                    b.started = true;
                    Call(b, "Start");
                }
                foreach (var b in Live().Where(b => b.started))
                {
                    Call(b, "FixedUpdate");
                }
                Physics2D.Step();
                foreach (var b in Live().Where(b => b.started))
                {
                    Call(b, "Update");
                }
                Time.time += Time.fixedDeltaTime;
                foreach (var i in invokes.Where(i => i.time <= Time.time).ToList())
                {
                    invokes.Remove(i);
                    Call(i.target, i.method);
                }
                foreach (var d in doomed.Where(d => d.time <= Time.time).ToList())
                {
                    doomed.Remove(d);
                    Kill(d.target);
                }
                Input.pressed.Clear();
                if (pending is int index)
                {
                    pending = null;
                    foreach (var o in objects.Where(o => o.transform.up is null && !o.kept).ToList())
                    {
                        Kill(o);
                    }
                    active = new Scene(scenes[index].name, index);
                    building = true;
                    scenes[index].build();
                    building = false;
                    Wake();
                }
            }
        }

        // Empties the world, the scenes and the input, and sets the time back to 0.
        public static void Reset()
        {
            foreach (var o in objects)
            {
                Mark(o);
            }
            objects.Clear();
            invokes.Clear();
            doomed.Clear();
            scenes.Clear();
            Physics2D.touching.Clear();
            Input.axes.Clear();
            Input.pressed.Clear();
            Input.mousePosition = Vector3.zero;
            Cursor.visible = true;
            Time.time = 0;
            active = default;
            pending = null;
        }

        // The components of a type on objects in play that Destroy has not been called on.
        internal static IEnumerable<T> InPlay<T>() => objects.Where(o => !o.dying).SelectMany(o => o.components).OfType<T>();

        static List<MonoBehaviour> Live() => InPlay<MonoBehaviour>().Where(b => b.enabled && b.awoken).ToList();

        // Calls a behaviour's method by name, public or private, if it has one; a destroyed one gets no call.
        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            var method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && !b.gameObject.dying && !b.destroyed)
            {
                method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { arg }, null);
            }
        }

        // Awake for each behaviour in play that has not had it, unless a scene is being built.
        internal static void Wake()
        {
            if (building)
            {
                return;
            }
            foreach (var b in objects.ToList().SelectMany(o => o.components.ToList()).OfType<MonoBehaviour>())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
        }

        internal static void Destroy(GameObject target, float t)
        {
            doomed.Add((target, Time.time + t));
            if (t <= 0)
            {
                foreach (var o in target.Tree())
                {
                    o.dying = true;
                }
            }
        }

        static void Kill(GameObject target)
        {
            if (target.destroyed)
            {
                return;
            }
            foreach (var o in target.Tree().ToList())
            {
                // OnDestroy comes even after Destroy(obj, 0).
                o.dying = false;
                foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
                {
                    Call(b, "OnDestroy");
                }
                Mark(o);
                objects.Remove(o);
            }
            target.transform.up?.children.Remove(target.transform);
        }

        static void Mark(GameObject o)
        {
            o.destroyed = o.dying = true;
            foreach (var c in o.components)
            {
                c.destroyed = true;
            }
        }

        internal static void Quit()
        {
            foreach (var o in objects.Where(o => o.transform.up is null).ToList())
            {
                Kill(o);
            }
        }
    }

    public static class Time
    {
        public static float time;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode
    {
        Escape
    }

    // A device: the host's part sets its state for the coming frame; a press lasts one frame.
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> pressed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public static Vector3 mousePosition;

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void Press(string name) => pressed.Add(name);

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
        public static bool GetKeyDown(string name) => pressed.Contains(name);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        // The host's part may point this at another folder.
        public static string persistentDataPath = Directory.GetCurrentDirectory();

        // Ends the run: every object is destroyed, so OnDestroy runs.
        public static void Quit() => Host.Quit();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }

        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }
    }

    // A load takes effect at the end of the frame; an unknown scene is logged and not loaded.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Load(Host.scenes.FindIndex(s => s.name == sceneName), sceneName);

        public static void LoadScene(int sceneBuildIndex) => Load(sceneBuildIndex, "#" + sceneBuildIndex);

        static void Load(int index, string scene)
        {
            if (index < 0 || index >= Host.scenes.Count)
            {
                Debug.Log("Scene " + scene + " is not in the build, so it was not loaded.");
                return;
            }
            Host.pending = index;
        }

        public static Scene GetActiveScene() => Host.active;
    }
}
