// A plain stand-in of the Unity engine: the scene, the frame loop, coroutines, time, the
// application, input, saved preferences and the log. Host is the side that the engine's host
// program drives (Unity's player loop); the other classes are the engine's own API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(GameObject go, float at)> doomed = new List<(GameObject, float)>();
        static string levelToLoad;
        static int frameCount;

        /// <summary>Builds the named scene; set by the host program.</summary>
        public static Action<string> Build;
        public static string Scene { get; private set; }
        public static bool Quitting { get; set; }
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        public const float FrameSeconds = 1f / 60f;

        internal static IEnumerable<GameObject> Active() => scene.Where(g => g.activeInHierarchy).ToArray();

        /// <summary>Clears the scene and builds the named one.</summary>
        public static void Load(string name)
        {
            foreach (GameObject go in scene.ToArray()) Remove(go);
            coroutines.Clear();
            doomed.Clear();
            Physics.Reset();
            levelToLoad = null;
            Scene = name;
            Build(name);
        }

        /// <summary>Takes an object and its children out of the scene, to serve as a prefab.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (GameObject g in go.Tree()) { g.inScene = false; scene.Remove(g); }
            return go;
        }

        /// <summary>Runs one frame: Start, physics, Update, coroutines, LateUpdate, gizmos, then
        /// destruction and a level load that the frame asked for.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameSeconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
                if (IsLive(b)) { b.started = true; b.Send("Start", null, false); }
            Physics.Step(Active());
            Call("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.frame < frameCount && Time.time >= c.resumeAt)
                    Resume(c);
            Call("LateUpdate");
            // Here gizmo messages are sent every frame like a plain update, whereas Unity sends
            // OnDrawGizmos only in the editor.
            Call("OnDrawGizmos");
            foreach (var d in doomed.Where(d => Time.time >= d.at).ToArray())
            {
                doomed.Remove(d);
                Remove(d.go);
            }
            if (levelToLoad != null) Load(levelToLoad);
        }

        static bool IsLive(MonoBehaviour b) => b.gameObject.inScene && b.gameObject.activeInHierarchy && b.enabled;

        static void Call(string message)
        {
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
                if (b.started && IsLive(b)) b.Send(message, null, false);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            if (!c.owner.gameObject.inScene || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext())
            {
                StopCoroutine(c);
                return;
            }
            c.frame = frameCount;
            // Only WaitForSeconds delays a coroutine here; any other yielded value, a nested
            // coroutine included, resumes it on the next frame. Unity, by contrast, waits for a
            // yielded coroutine to finish.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner).ToArray()) StopCoroutine(c);
        }

        static void StopCoroutine(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void DestroyLater(GameObject go, float seconds) => doomed.Add((go, Time.time + seconds));

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            go.transform.SetParent(null, false);
            foreach (GameObject g in go.Tree())
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.started)) b.Send("OnDestroy", null, false);
                g.destroyed = true;
                g.inScene = false;
                scene.Remove(g);
            }
        }

        internal static void LoadAtFrameEnd(string name) => levelToLoad = name;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, Android }
    public enum KeyCode { Escape }

    public static class Application
    {
        public static RuntimePlatform platform => Host.Platform;
        public static void LoadLevel(string name) => Host.LoadAtFrameEnd(name);
        public static void Quit() => Host.Quitting = true;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.HeldKeys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
        /// <summary>
        /// Draws nothing here, whereas Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Saved ints and floats; Save() writes them to a file that the next run reads.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string file = Environment.GetEnvironmentVariable("PLAYERPREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "gaze-shooter", "PlayerPrefs.txt");

        /// <summary>The file the preferences are read from and saved to (a host setting).</summary>
        public static string File { get => file; set { file = value; values = null; } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (System.IO.File.Exists(file))
                    foreach (string[] p in System.IO.File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                        values[p[0]] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture) : (object)float.Parse(p[2], CultureInfo.InvariantCulture);
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            System.IO.File.WriteAllLines(file, Values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : "f") + "\t"
                + ((IFormattable)kv.Value).ToString(null, CultureInfo.InvariantCulture)));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            System.IO.File.Delete(file);
        }
    }
}
