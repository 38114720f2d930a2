// Stand-in for UnityEngine (Time, Input/Touch, Screen, Application, SystemInfo, Debug, Resources):
// simulated clock advanced by EngineLoop.Tick, host-fed input, an Android phone's settings, logging to
// stderr, and resources registered by the host.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Time, s_UnscaledTime, s_DeltaTime, s_UnscaledDeltaTime, s_FixedTime;
        internal static double s_FixedAccumulator;
        internal static long s_FixedStepCount;
        internal static bool s_InFixedStep;
        static float s_FixedDeltaTime = 0.02f;

        public static float time => s_InFixedStep ? s_FixedTime : s_Time;
        public static float deltaTime => s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime;
        public static float unscaledTime => s_UnscaledTime;
        public static float unscaledDeltaTime => s_UnscaledDeltaTime;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        public static float fixedDeltaTime
        {
            get => s_FixedDeltaTime;
            set => s_FixedDeltaTime = Math.Max(0.0001f, value);
        }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            s_UnscaledDeltaTime = dt;
            s_UnscaledTime += dt;
            // The frame's dt is taken whole, where Unity caps deltaTime at Time.maximumDeltaTime,
            // a third of a second by default.
            s_DeltaTime = dt * timeScale;
            s_Time += s_DeltaTime;
        }

        internal static void Reset()
        {
            s_Time = s_UnscaledTime = s_DeltaTime = s_UnscaledDeltaTime = s_FixedTime = 0f;
            s_FixedAccumulator = 0;
            s_FixedStepCount = 0;
            s_InFixedStep = false;
            s_FixedDeltaTime = 0.02f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] s_Touches = new Touch[0];

        /// <summary>Host feed: the current touches (valid until changed).</summary>
        public static void SetTouches(params Touch[] touches) => s_Touches = touches ?? new Touch[0];

        public static int touchCount => s_Touches.Length;
        public static Touch GetTouch(int index) => s_Touches[index];

        /// <summary>No mouse here (the phone is fed touches only), so every axis, "Mouse X"/"Mouse Y" too, is 0.</summary>
        public static float GetAxis(string axisName) => 0f;

        internal static void Reset() => s_Touches = new Touch[0];
    }

    public enum ScreenOrientation
    {
        Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, AutoRotation = 5,
    }

    /// <summary>A 1920x1080 phone held in landscape; width and height swap in portrait.</summary>
    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;

        static bool Portrait =>
            orientation == ScreenOrientation.Portrait || orientation == ScreenOrientation.PortraitUpsideDown
            || (orientation == ScreenOrientation.AutoRotation && !autorotateToLandscapeLeft && !autorotateToLandscapeRight
                && (autorotateToPortrait || autorotateToPortraitUpsideDown));

        public static int width => Portrait ? 1080 : 1920;
        public static int height => Portrait ? 1920 : 1080;

        internal static void Reset()
        {
            orientation = ScreenOrientation.LandscapeLeft;
            autorotateToPortrait = autorotateToPortraitUpsideDown = autorotateToLandscapeLeft = autorotateToLandscapeRight = true;
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        public static NetworkReachability internetReachability { get; private set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Set by the game, read by nothing here: the host's loop keeps its own frame rate.
        public static int targetFrameRate { get; set; }
        public static bool runInBackground { get; set; }

        public static void SetInternetReachability(NetworkReachability value) => internetReachability = value;

        /// <summary>
        /// This stub only prints the URL to standard output, where Unity hands it to the system to
        /// open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        internal static void Reset() => internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class SystemInfo
    {
        static string s_Id;

        /// <summary>From env var GAME_DEVICE_ID, else a stable id from the machine name and start directory.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_Id != null) return s_Id;
                string env = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
                if (!string.IsNullOrEmpty(env)) return s_Id = env;
                byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Environment.CurrentDirectory));
                return s_Id = Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    public static class Debug
    {
        // Log lines go to stderr.
        static void Write(string prefix, object message)
        {
            try { Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString())); }
            catch (ObjectDisposedException) { }
        }

        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Error: ", exception);

        /// <summary>
        /// This stub draws nothing, where Unity draws the ray in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        /// <summary>Host: makes an asset (e.g. a prefab from GameObject.CreatePrefab) loadable under a path.</summary>
        public static void Register(string path, Object asset) => s_Assets[path] = asset;

        /// <summary>The registered asset, else a blank placeholder prefab named as asked (missing art).</summary>
        public static Object Load(string path) => Load<Object>(path);

        /// <summary>
        /// This stub returns a placeholder for a path with nothing registered, or with an asset of
        /// another type, where Unity returns null. When an asset of another type is registered, it
        /// stays in the table, so each such call builds a new placeholder.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (s_Assets.TryGetValue(path, out var asset) && asset && asset is T t) return t;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Object placeholder;
            Type type = typeof(T);
            if (type == typeof(Object) || type == typeof(GameObject)) placeholder = GameObject.CreatePrefab(name);
            else if (typeof(Component).IsAssignableFrom(type)) placeholder = GameObject.CreatePrefab(name).AddComponent(type);
            else
            {
                placeholder = type.GetConstructor(new[] { typeof(string) }) != null
                    ? (Object)Activator.CreateInstance(type, name)
                    : (Object)Activator.CreateInstance(type, true);
                placeholder.name = name;
            }
            if (!s_Assets.ContainsKey(path) || !s_Assets[path]) s_Assets[path] = placeholder;
            return (T)placeholder;
        }

        internal static void Reset() => s_Assets.Clear();
    }
}
