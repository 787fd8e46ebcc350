// Stand-in of the Unity engine's player loop and static services (Time, Debug, Application, Input,
// Cursor, PlayerPrefs, Resources, Random, AudioListener), written for the project's scripts.
// Engine is the host's side: the example (or a test) builds the scene, then runs the frames with it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static double time;
        internal static float deltaTime, timeScale = 1f;
        internal static long frameCount;
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<int> buttonsUp = new HashSet<int>();

        /// <summary>Real seconds a frame lasts; game time goes Step times Time.timeScale a frame, with no sleeping.</summary>
        public const float Step = 0.02f;
        public static bool QuitRequested { get; internal set; }
        public static Texture2D CursorTexture { get; internal set; }
        /// <summary>The file PlayerPrefs are kept in, so that they outlast a quit.</summary>
        public static string PlayerPrefsPath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "belote-standin", "PlayerPrefs.json");

        /// <summary>An empty scene at time 0, as at a program's start; the PlayerPrefs are read again from their file.</summary>
        public static void Reset()
        {
            roots.Clear(); coroutines.Clear(); invokes.Clear(); resources.Clear(); started.Clear();
            axes.Clear(); buttonsUp.Clear();
            time = 0; deltaTime = 0; timeScale = 1f; frameCount = 0;
            QuitRequested = false; CursorTexture = null; AudioListener.pause = false;
            PlayerPrefs.data = null;
            iTween.tweens.Clear();
        }

        /// <summary>Makes an object a resource for Resources.Load, out of the scene, as a prefab is.</summary>
        public static void RegisterResource(string path, GameObject asset)
        {
            roots.Remove(asset);
            resources[path] = asset;
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetMouseButtonUp(int button) => buttonsUp.Add(button);

        /// <summary>Every object of the scene, parents before their children, in the order they were made.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            var stack = new Stack<Transform>(roots.Select(r => r.transform).Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                foreach (Transform child in t.Children.Reverse())
                    stack.Push(child);
            }
        }

        static List<MonoBehaviour> ActiveBehaviours() => SceneObjects().Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        /// <summary>One frame: Start where due, Update, Invoke, coroutines, then tweens.</summary>
        public static void Frame()
        {
            frameCount++;
            deltaTime = Step * timeScale;
            time += deltaTime;
            List<MonoBehaviour> behaviours = ActiveBehaviours();
            foreach (MonoBehaviour b in behaviours.Where(b => started.Add(b)).ToList())
                CallIfAny(b, "Start");
            foreach (MonoBehaviour b in behaviours)
                CallIfAny(b, "Update");
            foreach (var call in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(call);
                CallIfAny(call.target, call.method);
            }
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.Ready)
                    c.Step();
            coroutines.RemoveAll(c => c.done);
            iTween.Advance();
            axes.Clear();
            buttonsUp.Clear();
        }

        /// <summary>Runs frames for that many game seconds, or until the application quits.</summary>
        public static void Run(float seconds)
        {
            double end = time + seconds - 1e-6;
            while (time < end && !QuitRequested && timeScale > 0)
                Frame();
        }

        internal static void CallIfAny(MonoBehaviour b, string method)
        {
            MethodInfo m = FindMethod(b.GetType(), method, 0);
            if (m != null)
                CallOrStart(b, m, null);
        }

        /// <summary>Calls a script's method; one that returns an IEnumerator starts as a coroutine.</summary>
        internal static void CallOrStart(MonoBehaviour b, MethodInfo m, object[] args)
        {
            if (Call(b, m, args) is System.Collections.IEnumerator routine)
                b.StartCoroutine(routine);
        }

        /// <summary>The script's own method of that name and parameter count, whatever its visibility.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found))
                return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        /// <summary>Calls a script's method; an exception is printed, as the engine's console does, and ends only that call.</summary>
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        public static float deltaTime => Engine.deltaTime;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception e)
        {
            string where = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Console.WriteLine(e.GetType().Name + ": " + e.Message + (where == null ? "" : " " + where));
        }
    }

    public static class Application
    {
        /// <summary>Calls every OnApplicationQuit of the scene, keeps the PlayerPrefs and ends the frames.</summary>
        public static void Quit()
        {
            foreach (GameObject o in Engine.SceneObjects().ToList())
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>())
                    Engine.CallIfAny(b, "OnApplicationQuit");
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }

        /// <summary>No browser here: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
    }

    public static class Input
    {
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetMouseButtonUp(int button) => Engine.buttonsUp.Contains(button);
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        /// <summary>A null texture is the system cursor.</summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Engine.CursorTexture = texture;
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> data;

        static Dictionary<string, string> Data => data ??= File.Exists(Engine.PlayerPrefsPath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Engine.PlayerPrefsPath))
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue) =>
            Data.TryGetValue(key, out string v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : defaultValue;
        public static string GetString(string key, string defaultValue) =>
            Data.TryGetValue(key, out string v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
        public static void SetInt(string key, int value) => Data[key] = "i:" + value;
        public static void SetString(string key, string value) => Data[key] = "s:" + value;

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Engine.PlayerPrefsPath)));
            File.WriteAllText(Engine.PlayerPrefsPath, JsonSerializer.Serialize(Data));
        }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance) =>
            Engine.resources.TryGetValue(path, out Object o) && systemTypeInstance.IsInstanceOfType(o) ? o : null;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) => generator = new System.Random(seed);
        /// <summary>An integer from min included to max excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }
}
