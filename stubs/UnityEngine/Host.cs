// Stand-in for Unity's player loop, time, input, scenes and saved preferences. Host is the side
// that Unity itself plays, for the example and the tests only: it runs frames, presses keys, sets
// the build's scene list and resets everything between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float until; public AsyncOperation operation; }
        class Repeat { public MonoBehaviour owner; public string method; public float next, rate; }

        static List<Routine> routines = new List<Routine>();
        static List<Repeat> repeats = new List<Repeat>();
        static List<(Object obj, float time)> doomed = new List<(Object, float)>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;
        internal static string[] scenes = new string[0];
        internal static int pendingScene = -1;
        internal static AsyncOperation pendingOperation;

        public static bool running = true;

        public static void SetScenes(params string[] names) { scenes = names; }
        public static void Press(KeyCode key) { pressed.Add(key); }

        // Destroys every object, clears time, input, scenes and coroutines, and reads the saved
        // preferences from prefsFile (Unity's place under the user's config folder when null).
        public static void Reset(string prefsFile = null)
        {
            foreach (GameObject go in GameObject.all.ToArray())
                if (go.transform.parent == null)
                    DestroyNow(go);
            routines.Clear();
            repeats.Clear();
            doomed.Clear();
            pressed.Clear();
            Physics.contacts.Clear();
            SceneManager.Clear();
            scenes = new string[0];
            pendingScene = -1;
            frame = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            running = true;
            PlayerPrefs.Load(prefsFile ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "Assembly-CSharp", "prefs"));
        }

        // One frame of step seconds: Start, physics, Update, coroutines, LateUpdate, then the
        // destroys that are due and a pending scene load.
        public static void Step(float step)
        {
            if (!running)
                return;
            frame++;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.down = new HashSet<KeyCode>(pressed);
            pressed.Clear();

            foreach (MonoBehaviour b in Behaviours())
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            Physics.Step();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started)
                    Call(b, "Update");
            foreach (Routine r in routines.ToArray())
                if (r.frame < frame && Time.time >= r.until && (r.operation == null || r.operation.isDone) && routines.Contains(r))
                    Resume(r);
            foreach (Repeat r in repeats.ToArray())
                if (Time.time >= r.next && Live(r.owner))
                {
                    r.next += r.rate;
                    Call(r.owner, r.method);
                }
            foreach (MonoBehaviour b in Behaviours())
                if (b.started)
                    Call(b, "LateUpdate");

            foreach (var d in doomed.ToArray())
                if (Time.time >= d.time)
                {
                    doomed.Remove(d);
                    DestroyNow(d.obj);
                }
            if (pendingScene >= 0)
                Load();
        }

        static void Load()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject go in GameObject.all.ToArray())
                if (go.transform.parent == null && !go.kept)
                    DestroyNow(go);
            SceneManager.active = new Scene { name = scenes[index], buildIndex = index };
            if (pendingOperation != null)
                pendingOperation.isDone = true;
            pendingOperation = null;
            SceneManager.Loaded();
        }

        static bool Live(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return GameObject.Active<MonoBehaviour>().Where(Live);
        }

        internal static void Call(MonoBehaviour b, string method, object argument = null)
        {
            if (Live(b))
                Invoke(b, method, argument);
        }

        // Calls a behaviour's own method by name, public or not, when it has one.
        static void Invoke(MonoBehaviour b, string method, object argument = null)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo m))
                methods[(type, method)] = m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }

        internal static void Send(GameObject go, string method, object argument)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b)
                    Call(b, method, argument);
        }

        // Awake for the behaviours that have not had it, on this object and its children, once
        // they are active in the hierarchy.
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            // Only Awake is sent; Unity also sends OnEnable to each enabled behaviour after Awake
            // and on each later activation, which nothing here does.
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken && b)
                {
                    b.awoken = true;
                    Invoke(b, "Awake");
                }
            foreach (Transform child in go.transform.children.ToArray())
                Wake(child.gameObject);
        }

        internal static void DestroyLater(Object obj, float time) { doomed.Add((obj, time)); }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is MonoBehaviour b && b.awoken)
                    Invoke(b, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
                DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && b.awoken)
                    Invoke(b, "OnDestroy");
            foreach (Component c in go.components)
                c.destroyed = true;
            go.destroyed = true;
            GameObject.all.Remove(go);
            go.transform.parent?.children.Remove(go.transform);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Resume(r);
        }

        internal static void StopCoroutine(IEnumerator body) { routines.RemoveAll(r => r.body == body); }

        // Runs a coroutine to its next yield; it ends with its body or once its owner is gone or
        // inactive.
        static void Resume(Routine r)
        {
            if (!r.owner || !r.owner.gameObject.activeInHierarchy || !r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.until = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
            r.operation = r.body.Current as AsyncOperation;
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate)
        {
            repeats.Add(new Repeat { owner = owner, method = method, next = Time.time + time, rate = rate });
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        public static float time;
    }

    /// <summary>
    /// Only Escape is defined; Unity's KeyCode lists every key and button.
    /// </summary>
    public enum KeyCode { Escape }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public bool isDone;
    }

    public static class Application
    {
        /// <summary>
        /// This only stops further frames; Unity also writes PlayerPrefs to disk when it quits,
        /// which this does not do.
        /// </summary>
        public static void Quit() { Host.running = false; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Draws nothing, where Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    // Saved in one plain file, a "key, type, value" line for each key.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] part = line.Split('\t', 3);
                values[part[0]] = part[1] == "int" ? int.Parse(part[2], CultureInfo.InvariantCulture)
                    : part[1] == "float" ? float.Parse(part[2], CultureInfo.InvariantCulture) : (object)part[2];
            }
        }

        /// <summary>
        /// Writes its own tab-separated text file, not the registry or platform file where Unity
        /// keeps prefs.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : v.Value is float ? "float" : "string")
                + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// A missing key, or one holding another type, gives 0; Unity's overload that takes a
        /// default value is absent.
        /// </summary>
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    // A load takes effect at the end of the frame: the objects not kept are destroyed, the scene
    // changes and sceneLoaded lets the host build its objects.
    public static class SceneManager
    {
        internal static Scene active;

        /// <summary>
        /// Passes only the Scene, where Unity's sceneLoaded also passes a LoadSceneMode.
        /// </summary>
        public static event Action<Scene> sceneLoaded;

        internal static void Loaded() { sceneLoaded?.Invoke(active); }
        internal static void Clear() { sceneLoaded = null; active = new Scene(); }

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(int sceneBuildIndex) { Host.pendingScene = sceneBuildIndex; }
        /// <summary>
        /// An unknown name gives index -1, which loads nothing and reports nothing, where Unity
        /// logs an error; an index past the end throws when the frame ends.
        /// </summary>
        public static void LoadScene(string sceneName) { LoadScene(Array.IndexOf(Host.scenes, sceneName)); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            // isDone turns true only when the load happens at the end of the frame; Unity's
            // progress and allowSceneActivation are absent, and a second call replaces the first
            // operation.
            return Host.pendingOperation = new AsyncOperation();
        }
    }
}
