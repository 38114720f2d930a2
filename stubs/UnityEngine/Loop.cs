// Stand-in for UnityEngine (the player loop): EngineLoop drives frames for the host and tests —
// Awake/OnEnable/Start/FixedUpdate/Update/LateUpdate/OnDisable/OnDestroy by reflection, physics steps,
// coroutines, Invoke, deferred Destroy and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_PendingWake = new List<MonoBehaviour>();
        static readonly List<(Object obj, float due)> s_DestroyQueue = new List<(Object, float)>();
        static int s_Suspend;
        static bool s_QuitSent;

        /// <summary>Raised at the start of every frame (other stand-ins deliver queued answers here).</summary>
        public static event Action FrameStarted;

        /// <summary>Raised first by Reset, so other stand-ins can clear their state.</summary>
        public static event Action Resetting;

        /// <summary>True while a frame is running.</summary>
        public static bool InTick { get; private set; }

        /// <summary>Runs one frame; dt is unscaled seconds.</summary>
        public static void Tick(float dt)
        {
            if (InTick) throw new InvalidOperationException("EngineLoop.Tick called from inside a frame");
            InTick = true;
            try
            {
                Time.BeginFrame(dt);
                RunStarts();
                RunNextFrame();
                RaiseSafely(FrameStarted);
                RunStarts();
                Time.s_FixedAccumulator += Time.deltaTime;
                while (Time.s_FixedAccumulator >= Time.fixedDeltaTime - 1e-5)
                {
                    Time.s_FixedAccumulator -= Time.fixedDeltaTime;
                    Time.s_FixedTime += Time.fixedDeltaTime;
                    Time.s_FixedStepCount++;
                    Time.s_InFixedStep = true;
                    try
                    {
                        Broadcast("FixedUpdate");
                        Physics.Step(Time.fixedDeltaTime);
                        Scheduler.Resume(Scheduler.Phase.Fixed);
                    }
                    finally { Time.s_InFixedStep = false; }
                }
                RunStarts();
                Broadcast("Update");
                Scheduler.Resume(Scheduler.Phase.Frame);
                MonoBehaviour.RunInvokes();
                Broadcast("LateUpdate");
                Scheduler.Resume(Scheduler.Phase.EndOfFrame);
                ProcessDestroys();
                SceneManagement.SceneManager.ProcessPending();
            }
            finally { InTick = false; }
        }

        /// <summary>Calls the named method (any visibility, same parameter count) on every enabled
        /// MonoBehaviour of every active GameObject. Exceptions are logged.</summary>
        public static void SendToAll(string message, params object[] args)
        {
            args = args ?? new object[0];
            foreach (var mb in s_Behaviours.ToArray())
                if (mb.m_Awoken && mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.IsLive && mb.m_GameObject.activeInHierarchy)
                    Send(mb, message, args);
        }

        /// <summary>OnApplicationQuit to all (once).</summary>
        public static void Quit()
        {
            if (s_QuitSent) return;
            s_QuitSent = true;
            SendToAll("OnApplicationQuit");
        }

        /// <summary>For tests: forgets every object, coroutine, timer, registration and saved pref.</summary>
        public static void Reset()
        {
            RaiseSafely(Resetting);
            foreach (var go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (var c in go.m_Components) c.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_PendingWake.Clear();
            s_DestroyQueue.Clear();
            s_Suspend = 0;
            s_QuitSent = false;
            Scheduler.Clear();
            MonoBehaviour.ClearInvokes();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.Reset();
            Physics.Reset();
            Resources.Reset();
            SceneManagement.SceneManager.Reset();
            PlayerPrefs.DeleteAll();
            FrameStarted = null;
            lock (s_NextFrame) s_NextFrame.Clear();
        }

        static readonly List<Action> s_NextFrame = new List<Action>();

        /// <summary>Runs the action at the start of the next frame: the stand-ins' (PlayFab, ads,
        /// store) answers "a frame later". Exceptions are logged.</summary>
        public static void NextFrame(Action action)
        {
            lock (s_NextFrame) s_NextFrame.Add(action);
        }

        static void RunNextFrame()
        {
            Action[] due;
            lock (s_NextFrame)
            {
                due = s_NextFrame.ToArray();
                s_NextFrame.Clear();
            }
            foreach (Action a in due) RaiseSafely(a);
        }

        static void RaiseSafely(Action handlers)
        {
            if (handlers == null) return;
            foreach (Action h in handlers.GetInvocationList())
            {
                try { h(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        // ---- lifecycle ----

        internal static void SuspendAwake() => s_Suspend++;

        internal static void ResumeAwake()
        {
            if (--s_Suspend > 0) return;
            s_Suspend = 0;
            while (s_PendingWake.Count > 0)
            {
                var list = s_PendingWake.ToArray();
                s_PendingWake.Clear();
                foreach (var mb in list) TryWake(mb);
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (s_Suspend > 0) s_PendingWake.Add(mb);
            else TryWake(mb);
        }

        static void TryWake(MonoBehaviour mb)
        {
            var go = mb.m_GameObject;
            if (mb.m_Destroyed || go == null || !go.IsLive || !go.activeInHierarchy) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
                if (mb.m_Destroyed || !go.activeInHierarchy) return;
            }
            if (mb.m_Enabled && !mb.m_OnEnableSent)
            {
                mb.m_OnEnableSent = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void ActivateTree(GameObject root)
        {
            var list = new List<MonoBehaviour>();
            CollectBehaviours(root, list);
            foreach (var mb in list) Wake(mb);
        }

        internal static void DeactivateTree(GameObject root)
        {
            var list = new List<MonoBehaviour>();
            CollectBehaviours(root, list);
            foreach (var mb in list)
            {
                Scheduler.StopAll(mb);
                if (mb.m_OnEnableSent)
                {
                    mb.m_OnEnableSent = false;
                    Send(mb, "OnDisable");
                }
            }
        }

        // Behaviours of root and of descendants whose own activeSelf chain (below root) is on.
        static void CollectBehaviours(GameObject go, List<MonoBehaviour> list)
        {
            foreach (var c in go.m_Components)
                if (c is MonoBehaviour mb && !mb.m_Destroyed) list.Add(mb);
            foreach (var child in go.transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf) CollectBehaviours(child.m_GameObject, list);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            var go = mb.m_GameObject;
            if (mb.m_Destroyed || go == null || !go.IsLive || !mb.m_Awoken || !go.activeInHierarchy) return;
            if (mb.m_Enabled && !mb.m_OnEnableSent)
            {
                mb.m_OnEnableSent = true;
                Send(mb, "OnEnable");
            }
            else if (!mb.m_Enabled && mb.m_OnEnableSent)
            {
                mb.m_OnEnableSent = false;
                Send(mb, "OnDisable");
            }
        }

        static bool Runs(MonoBehaviour mb) =>
            mb.m_Started && mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.IsLive && mb.m_GameObject.activeInHierarchy;

        static void RunStarts()
        {
            foreach (var mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started || !mb.m_Awoken || !mb.m_Enabled || mb.m_Destroyed) continue;
                if (!mb.m_GameObject.IsLive || !mb.m_GameObject.activeInHierarchy) continue;
                mb.m_Started = true;
                Send(mb, "Start");
            }
        }

        static void Broadcast(string message)
        {
            foreach (var mb in s_Behaviours.ToArray())
                if (Runs(mb) && FindMessage(mb.GetType(), message, 0) != null) Send(mb, message);
        }

        // ---- messages by reflection ----

        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (s_Methods.TryGetValue(key, out var found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.ContainsGenericParameters)
                    {
                        found = m;
                        break;
                    }
                if (found != null) break;
            }
            s_Methods[key] = found;
            return found;
        }

        /// <summary>Calls a message if the behaviour has it; exceptions are logged. A returned
        /// IEnumerator is run as a coroutine (like Unity's IEnumerator Start).</summary>
        internal static bool Send(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMessage(mb.GetType(), name, args.Length);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return true;
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj, float t) =>
            s_DestroyQueue.Add((obj, t > 0f ? Time.time + t : float.NegativeInfinity));

        static void ProcessDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                var due = new List<Object>();
                for (int i = 0; i < s_DestroyQueue.Count; i++)
                    if (s_DestroyQueue[i].due <= Time.time)
                    {
                        due.Add(s_DestroyQueue[i].obj);
                        s_DestroyQueue.RemoveAt(i--);
                    }
                if (due.Count == 0) break;
                foreach (var obj in due) DestroyNow(obj);
                Compact();
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go) { if (!go.m_Dying) DestroyGameObject(go); }
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            else if (obj is Component c) DestroyComponent(c);
            else obj.m_Destroyed = true;
        }

        static void Compact()
        {
            s_Objects.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_DestroyQueue.RemoveAll(e => e.obj.m_Destroyed);
        }

        static void DestroyGameObject(GameObject root)
        {
            var gos = new List<GameObject>();
            void Walk(GameObject g)
            {
                gos.Add(g);
                foreach (var ch in g.transform.m_Children.ToArray()) Walk(ch.m_GameObject);
            }
            Walk(root);
            foreach (var g in gos) g.m_Dying = true; // further Destroy calls are ignored
            var behaviours = new List<MonoBehaviour>();
            foreach (var g in gos)
                foreach (var c in g.m_Components)
                    if (c is MonoBehaviour mb && !mb.m_Destroyed) behaviours.Add(mb);
            foreach (var mb in behaviours)
            {
                Scheduler.StopAll(mb);
                MonoBehaviour.CancelInvokes(mb);
                if (mb.m_OnEnableSent)
                {
                    mb.m_OnEnableSent = false;
                    Send(mb, "OnDisable");
                }
            }
            foreach (var mb in behaviours)
                if (mb.m_Awoken) Send(mb, "OnDestroy");
            foreach (var g in gos)
            {
                g.m_Destroyed = true;
                foreach (var c in g.m_Components) c.m_Destroyed = true;
            }
            root.transform.AttachTo(null);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Scheduler.StopAll(mb);
                MonoBehaviour.CancelInvokes(mb);
                if (mb.m_OnEnableSent)
                {
                    mb.m_OnEnableSent = false;
                    Send(mb, "OnDisable");
                }
                if (mb.m_Awoken) Send(mb, "OnDestroy");
            }
            c.m_Destroyed = true;
            c.m_GameObject?.m_Components.Remove(c);
        }

        /// <summary>Scene load: every root not marked DontDestroyOnLoad is destroyed at once.</summary>
        internal static void DestroySceneRoots()
        {
            foreach (var go in s_Objects.ToArray())
                if (go.IsLive && go.transform.m_Parent == null && !go.m_DontDestroyOnLoad)
                    DestroyNow(go);
            Compact();
        }
    }
}
