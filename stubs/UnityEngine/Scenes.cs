// Stand-in for UnityEngine.SceneManagement (SceneManager, Scene): scenes are builders
// registered by the host per build index and name; loading replaces every root not kept by
// DontDestroyOnLoad.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int buildIndex, string name)
        {
            this.buildIndex = buildIndex;
            this.name = name;
        }

        public int buildIndex { get; }
        public string name { get; }
    }

    public static class SceneManager
    {
        sealed class Entry
        {
            public int index;
            public string name;
            public Action build;
        }

        static readonly List<Entry> s_Scenes = new List<Entry>();
        static readonly List<(Entry scene, AsyncOperation op)> s_Pending = new List<(Entry, AsyncOperation)>();
        static Scene s_Active = new Scene(-1, "");

        /// <summary>Host: registers the builder of a scene (creates its objects when the scene loads).</summary>
        public static void Register(int buildIndex, string name, Action build)
        {
            s_Scenes.RemoveAll(e => e.index == buildIndex || e.name == name);
            s_Scenes.Add(new Entry { index = buildIndex, name = name, build = build });
        }

        public static Scene GetActiveScene() => s_Active;

        public static void LoadScene(int sceneBuildIndex) => LoadScene(Lookup(e => e.index == sceneBuildIndex, sceneBuildIndex.ToString()));
        public static void LoadScene(string sceneName) => LoadScene(Lookup(e => e.name == sceneName, sceneName));

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) =>
            LoadAsync(Lookup(e => e.index == sceneBuildIndex, sceneBuildIndex.ToString()));
        public static AsyncOperation LoadSceneAsync(string sceneName) =>
            LoadAsync(Lookup(e => e.name == sceneName, sceneName));

        static Entry Lookup(Predicate<Entry> match, string what)
        {
            var e = s_Scenes.Find(match);
            if (e == null)
                Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings.");
            return e;
        }

        static void LoadScene(Entry e)
        {
            if (e == null) return;
            // Outside a tick, the scene is torn down and built at once, before this call returns.
            // Unity's LoadScene finishes the load in the next frame.
            if (EngineLoop.InTick) s_Pending.Add((e, null));
            else Load(e);
        }

        static AsyncOperation LoadAsync(Entry e)
        {
            if (e == null) return null;
            var op = new AsyncOperation();
            s_Pending.Add((e, op));
            return op;
        }

        /// <summary>End of frame: performs the loads asked for.</summary>
        internal static void ProcessPending()
        {
            while (s_Pending.Count > 0)
            {
                var (e, op) = s_Pending[0];
                s_Pending.RemoveAt(0);
                Load(e);
                op?.Complete();
            }
        }

        static void Load(Entry e)
        {
            EngineLoop.DestroySceneRoots();
            s_Active = new Scene(e.index, e.name);
            EngineLoop.SuspendAwake();
            try { e.build?.Invoke(); }
            catch (Exception ex) { Debug.LogException(ex); }
            finally { EngineLoop.ResumeAwake(); }
        }

        internal static void Reset()
        {
            s_Pending.Clear();
            s_Active = new Scene(-1, "");
        }
    }
}
