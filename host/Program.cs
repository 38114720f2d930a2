// The start: does the Unity player's part. Boot registers the scenes and prefabs and loads scene 0;
// Main runs the frame loop in real time (60 frames a second) and executes typed commands from stdin.
// `Host.dll relay` is instead the Photon stand-in's relay process, which a client starts when it finds none.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Boot
    {
        public const float FrameTime = 1f / 60f;

        // Registers every scene and prefab, sets the player's defaults and loads scene 0.
        // Tests call it after EngineLoop.Reset() and then tick the loop themselves.
        public static void Start()
        {
            Scenes.RegisterAll();
            Prefabs.RegisterAll();
            Application.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
            SceneManager.LoadScene(0);
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 1 && args[0] == "relay")
            {
                PhotonStandIn.Relay.Serve();
                return 0;
            }
            var queue = new ConcurrentQueue<string>();
            bool eof = false;
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) queue.Enqueue(line);
                Volatile.Write(ref eof, true);
            });
            reader.IsBackground = true;
            reader.Start();

            Boot.Start();

            var clock = Stopwatch.StartNew();
            long frame = 0;
            long waitUntilFrame = 0;
            while (true)
            {
                // Commands run on the loop thread, between frames, unless a wait is in progress.
                while (frame >= waitUntilFrame && queue.TryDequeue(out var line))
                {
                    if (Commands.TryParseWait(line, out float seconds))
                    {
                        waitUntilFrame = frame + (long)Math.Round(seconds / Boot.FrameTime);
                        break;
                    }
                    if (Commands.IsQuit(line))
                    {
                        EngineLoop.Quit();
                        Console.Out.Flush();
                        return 0;
                    }
                    Commands.Run(line);
                    Console.Out.Flush();
                }
                if (Volatile.Read(ref eof) && queue.IsEmpty && frame >= waitUntilFrame)
                {
                    EngineLoop.Quit();
                    Console.Out.Flush();
                    return 0;
                }

                EngineLoop.Tick(Boot.FrameTime);
                frame++;

                // Pace to real time.
                double due = frame * (double)Boot.FrameTime;
                double ahead = due - clock.Elapsed.TotalSeconds;
                if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
            }
        }
    }

    // The typed commands, usable by tests too. `wait` and `quit` are the caller's (see Program.Main):
    // TryParseWait / IsQuit recognise them; Run executes every other command at once.
    public static class Commands
    {
        static readonly System.IO.TextWriter Out = Console.Out;

        public static bool TryParseWait(string line, out float seconds)
        {
            seconds = 0;
            var p = Split(line);
            if (p.Length == 2 && p[0] == "wait")
                return float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
            return false;
        }

        public static bool IsQuit(string line) => (line ?? "").Trim() == "quit";

        // Executes one command line; returns false when it was unknown or found nothing to act on.
        public static bool Run(string line)
        {
            var p = Split(line);
            if (p.Length == 0) return true;
            switch (p[0])
            {
                case "click":
                    if (p.Length < 2) return Fail("usage: click NAME");
                    // (the button may be gone after its click: a click can load a scene)
                    return !ReferenceEquals(Click(Rest(line, 1)), null) || Fail("no active button " + Rest(line, 1));
                case "type":
                    {
                        if (p.Length < 2) return Fail("usage: type NAME TEXT");
                        string text = p.Length > 2 ? Rest(line, 2) : "";
                        return Type(p[1], text) != null || Fail("no active input field " + p[1]);
                    }
                case "touch":
                    {
                        if (p.Length != 4 || !float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                            || !float.TryParse(p[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y)
                            || !Enum.TryParse(p[3], true, out TouchPhase phase))
                            return Fail("usage: touch X Y began|moved|stationary|ended");
                        Touch(x, y, phase);
                        return true;
                    }
                case "show":
                    Out.Write(Show());
                    return true;
                case "buttons":
                    Out.Write(ListButtons());
                    return true;
                case "net":
                    if (p.Length == 2 && (p[1] == "on" || p[1] == "off")) { Net(p[1] == "on"); return true; }
                    return Fail("usage: net on|off");
            }
            return Fail("unknown command: " + line);
        }

        static bool Fail(string message) { Out.WriteLine("! " + message); return false; }

        static string[] Split(string line) =>
            (line ?? "").Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

        static string Rest(string line, int skip)
        {
            string s = (line ?? "").Trim();
            for (int i = 0; i < skip; i++)
            {
                int sp = s.IndexOfAny(new[] { ' ', '\t' });
                if (sp < 0) return "";
                s = s.Substring(sp).TrimStart();
            }
            return s;
        }

        // ---- click ----------------------------------------------------------------------------

        // The active Button named NAME (or PARENT/NAME, any ancestor named PARENT); one on a shown
        // canvas is preferred. Its onClick is invoked if it is interactable. Returns the button found.
        public static UnityEngine.UI.Button Click(string nameOrPath)
        {
            var b = FindButton(nameOrPath);
            if (b == null) return null;
            if (!b.interactable) { Out.WriteLine("! " + nameOrPath + " is not interactable"); return b; }
            b.onClick.Invoke();
            return b;
        }

        public static UnityEngine.UI.Button FindButton(string nameOrPath) =>
            FindActive<UnityEngine.UI.Button>(nameOrPath);

        // ---- type -----------------------------------------------------------------------------

        public static UnityEngine.UI.InputField Type(string name, string text)
        {
            var f = FindActive<UnityEngine.UI.InputField>(name);
            if (f != null) f.text = text;
            return f;
        }

        // ---- touch ----------------------------------------------------------------------------

        static int endedFrames = -1;

        public static void Touch(float x, float y, TouchPhase phase)
        {
            var t = new Touch();
            t.position = new Vector2(x, y);
            t.phase = phase;
            t.fingerId = 0;
            Input.SetTouches(t);
            EngineLoop.FrameStarted -= ClearAfterEnded;
            endedFrames = -1;
            if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
            {
                endedFrames = 0;
                EngineLoop.FrameStarted += ClearAfterEnded;
            }
        }

        // The ended touch is seen by one frame; at the start of the next frame it is gone.
        static void ClearAfterEnded()
        {
            endedFrames++;
            if (endedFrames >= 2)
            {
                Input.SetTouches();
                endedFrames = -1;
                EngineLoop.FrameStarted -= ClearAfterEnded;
            }
        }

        // ---- net ------------------------------------------------------------------------------

        public static void Net(bool on) =>
            Application.SetInternetReachability(on ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);

        // ---- show -----------------------------------------------------------------------------

        // Every active canvas (a Canvas component enabled, on an active object, under no disabled
        // canvas) with each active Text, InputField, Slider and Image with a sprite under it, by
        // object name.
        public static string Show()
        {
            var sb = new System.Text.StringBuilder();
            foreach (var c in ShownCanvases())
            {
                sb.Append("Canvas ").Append(c.gameObject.name).Append('\n');
                Walk(c.transform, true, sb);
            }
            return sb.ToString();
        }

        static void Walk(Transform t, bool isCanvasRoot, System.Text.StringBuilder sb)
        {
            var go = t.gameObject;
            if (!go.activeInHierarchy) return;
            if (!isCanvasRoot && go.GetComponent<Canvas>() != null) return; // printed on its own
            var input = go.GetComponent<UnityEngine.UI.InputField>();
            if (input != null)
            {
                sb.Append("  ").Append(go.name).Append(" [input]: ").Append(input.text ?? "").Append('\n');
                return; // its own Text children are the field's
            }
            var text = go.GetComponent<UnityEngine.UI.Text>();
            if (text != null && text.enabled)
                sb.Append("  ").Append(go.name).Append(": ").Append((text.text ?? "").Replace("\n", " | ")).Append('\n');
            var slider = go.GetComponent<UnityEngine.UI.Slider>();
            if (slider != null)
                sb.Append("  ").Append(go.name).Append(" [slider]: ").Append(slider.value.ToString(CultureInfo.InvariantCulture)).Append('\n');
            var image = go.GetComponent<UnityEngine.UI.Image>();
            if (image != null && image.enabled && image.sprite != null)
                sb.Append("  ").Append(go.name).Append(" [image]: ").Append(image.sprite.name).Append('\n');
            for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), false, sb);
        }

        // Names of the buttons that can be clicked now (an extra command, `buttons`).
        public static string ListButtons()
        {
            var sb = new System.Text.StringBuilder();
            foreach (var c in ShownCanvases())
            {
                var names = new System.Collections.Generic.List<string>();
                CollectButtons(c.transform, true, names);
                if (names.Count == 0) continue;
                sb.Append("Canvas ").Append(c.gameObject.name).Append('\n');
                sb.Append("  ").Append(string.Join(", ", names)).Append('\n');
            }
            return sb.ToString();
        }

        static void CollectButtons(Transform t, bool isCanvasRoot, System.Collections.Generic.List<string> names)
        {
            var go = t.gameObject;
            if (!go.activeInHierarchy) return;
            if (!isCanvasRoot && go.GetComponent<Canvas>() != null) return;
            var b = go.GetComponent<UnityEngine.UI.Button>();
            if (b != null) names.Add(b.interactable ? go.name : go.name + "(off)");
            for (int i = 0; i < t.childCount; i++) CollectButtons(t.GetChild(i), false, names);
        }

        public static System.Collections.Generic.List<Canvas> ShownCanvases()
        {
            var list = new System.Collections.Generic.List<Canvas>();
            foreach (var c in AllCanvases())
                if (c != null && c.gameObject.activeInHierarchy && IsShown(c.transform)) list.Add(c);
            list.Sort((a, b) => a.GetInstanceID().CompareTo(b.GetInstanceID()));
            return list;
        }

        static bool IsShown(Transform t)
        {
            for (var p = t; p != null; p = p.parent)
            {
                var c = p.GetComponent<Canvas>();
                if (c != null && !c.enabled) return false;
            }
            return true;
        }

        static Canvas[] AllCanvases() => UnityEngine.Object.FindObjectsOfType<Canvas>();

        // The active component T on an object named NAME (or PARENT/.../NAME, each part an
        // ancestor's name, nearest last); one on a shown canvas is preferred.
        public static T FindActive<T>(string nameOrPath) where T : Component
        {
            string[] parts = nameOrPath.Split('/');
            T fallback = null;
            foreach (var c in AllCanvases())
            {
                if (c == null || !c.gameObject.activeInHierarchy) continue;
                bool shown = IsShown(c.transform);
                var found = FindUnder<T>(c.transform, parts);
                if (found == null) continue;
                if (shown) return found;
                if (fallback == null) fallback = found;
            }
            return fallback;
        }

        static T FindUnder<T>(Transform t, string[] parts) where T : Component
        {
            if (!t.gameObject.activeInHierarchy) return null;
            if (t.gameObject.name == parts[parts.Length - 1])
            {
                var comp = t.GetComponent<T>();
                if (comp != null && AncestorsMatch(t, parts)) return comp;
            }
            for (int i = 0; i < t.childCount; i++)
            {
                var r = FindUnder<T>(t.GetChild(i), parts);
                if (r != null) return r;
            }
            return null;
        }

        static bool AncestorsMatch(Transform t, string[] parts)
        {
            var p = t.parent;
            for (int i = parts.Length - 2; i >= 0; i--)
            {
                while (p != null && p.gameObject.name != parts[i]) p = p.parent;
                if (p == null) return false;
                p = p.parent;
            }
            return true;
        }
    }
}
