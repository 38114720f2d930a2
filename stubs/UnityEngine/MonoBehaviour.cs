// Stand-in for UnityEngine (MonoBehaviour): coroutines, InvokeRepeating by method name, print.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_OnEnableSent;
        internal bool m_Started;

        public MonoBehaviour() { }

        public static void print(object message) => Debug.Log(message);

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new System.NullReferenceException("routine is null");
            if (m_Destroyed || m_GameObject == null || !m_GameObject.IsLive || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Scheduler.Start(this, routine);
        }

        // ---- Invoke ----

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // This stub throws for any rate at or below 0, 0 included, where Unity throws only for
            // nonzero rates up to 0.00001 and takes 0 as a single call.
            if (repeatRate <= 0f) throw new UnityException("Invoke repeat rate has to be larger than 0.00001F");
            AddInvoke(methodName, time, repeatRate);
        }

        void AddInvoke(string methodName, float time, float repeat)
        {
            if (m_Destroyed) return;
            s_Invokes.Add(new InvokeEntry { owner = this, method = methodName, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner) => s_Invokes.RemoveAll(e => ReferenceEquals(e.owner, owner));

        internal static void ClearInvokes() => s_Invokes.Clear();

        /// <summary>Runs the invokes that are due (each at most once per frame).</summary>
        internal static void RunInvokes()
        {
            foreach (var e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e) || Time.time < e.due) continue;
                if (e.owner.m_Destroyed) { s_Invokes.Remove(e); continue; }
                if (e.repeat > 0f) e.due += e.repeat;
                else s_Invokes.Remove(e);
                if (!EngineLoop.Send(e.owner, e.method))
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
            }
        }
    }
}
