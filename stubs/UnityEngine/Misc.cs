// Stand-in for UnityEngine (Time, Input/Touch, Screen, Application, SystemInfo, Debug, Resources):
// simulated clock advanced by EngineLoop.Tick, host-fed input, an Android phone's settings, logging to
// stderr, and resources registered by the host.
using System;
using System.Collections.Generic;
using System.IO;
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
        public static float fixedTime => s_FixedTime;
        /// <summary>Simulated: the unscaled time of the frame loop.</summary>
        public static float realtimeSinceStartup => s_UnscaledTime;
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
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        static Touch[] s_Touches = new Touch[0];
        static Vector3 s_Mouse, s_LastFrameMouse;
        static bool s_MouseHeld, s_MouseDown, s_MouseUp;

        /// <summary>Host feed: the current touches (valid until changed).</summary>
        public static void SetTouches(params Touch[] touches) => s_Touches = touches ?? new Touch[0];

        /// <summary>Host feed: mouse position and left-button state; Down/Up report the change during the next frame.</summary>
        public static void SetMouse(Vector2 pos, bool down)
        {
            s_Mouse = new Vector3(pos.x, pos.y, 0f);
            if (down && !s_MouseHeld) s_MouseDown = true;
            if (!down && s_MouseHeld) s_MouseUp = true;
            s_MouseHeld = down;
        }

        public static int touchCount => s_Touches.Length;
        public static Touch[] touches => (Touch[])s_Touches.Clone();
        public static Touch GetTouch(int index) => s_Touches[index];
        public static Vector3 mousePosition => s_Mouse;
        public static bool GetMouseButton(int button) => button == 0 && s_MouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_MouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_MouseUp;

        /// <summary>"Mouse X"/"Mouse Y": mouse movement since the previous frame (sensitivity 0.1); other axes 0.</summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse X") return (s_Mouse.x - s_LastFrameMouse.x) * 0.1f;
            if (axisName == "Mouse Y") return (s_Mouse.y - s_LastFrameMouse.y) * 0.1f;
            return 0f;
        }

        internal static void EndFrame()
        {
            s_MouseDown = s_MouseUp = false;
            s_LastFrameMouse = s_Mouse;
        }

        internal static void Reset()
        {
            s_Touches = new Touch[0];
            s_Mouse = s_LastFrameMouse = new Vector3(0f, 0f, 0f);
            s_MouseHeld = s_MouseDown = s_MouseUp = false;
        }
    }

    public enum ScreenOrientation
    {
        Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4,
        AutoRotation = 5, Landscape = 3,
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
        public static float dpi => 401f;

        internal static void Reset()
        {
            orientation = ScreenOrientation.LandscapeLeft;
            autorotateToPortrait = autorotateToPortraitUpsideDown = autorotateToLandscapeLeft = autorotateToLandscapeRight = true;
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16,
    }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isMobilePlatform => true;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static NetworkReachability internetReachability { get; private set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        /// <summary>The last address given to OpenURL (null if none).</summary>
        public static string LastOpenedUrl { get; private set; }

        /// <summary>True once the game called Quit; the host should then stop.</summary>
        public static bool QuitRequested { get; private set; }

        public static void SetInternetReachability(NetworkReachability value) => internetReachability = value;

        public static void OpenURL(string url)
        {
            LastOpenedUrl = url;
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            QuitRequested = true;
            EngineLoop.Quit();
        }

        internal static void Reset()
        {
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            targetFrameRate = -1;
            runInBackground = false;
            LastOpenedUrl = null;
            QuitRequested = false;
        }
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
        /// <summary>Where log lines go (stderr by default).</summary>
        public static TextWriter LogWriter { get; set; } = Console.Error;

        static void Write(string prefix, object message)
        {
            try { LogWriter?.WriteLine(prefix + (message == null ? "Null" : message.ToString())); }
            catch (ObjectDisposedException) { }
        }

        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogWarning(object message, Object context) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogError(object message, Object context) => Write("Error: ", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => Write("Warning: ", string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(format, args));
        public static void LogException(Exception exception) => Write("Error: ", exception);

        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        /// <summary>Host: makes an asset (e.g. a prefab from GameObject.CreatePrefab) loadable under a path.</summary>
        public static void Register(string path, Object asset) => s_Assets[path] = asset;

        /// <summary>The registered asset, else a blank placeholder prefab named as asked (missing art).</summary>
        public static Object Load(string path) => Load<Object>(path);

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
