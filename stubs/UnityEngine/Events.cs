// Stand-in for UnityEngine (UnityEngine.CoreModule): UnityEngine.Events (UnityEvent, UnityAction).
// An event holds persistent calls (what a scene or prefab wires in the inspector: a target object and
// a method name, copied and remapped by Instantiate, kept by RemoveAllListeners) and runtime listeners
// (AddListener). Invoke calls the persistent ones first, then the runtime ones, as Unity does.
// Also UnityEditor.Events.UnityEventTools, the editor call that wires persistent listeners (used by
// the host, which plays the part of the scene files).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // One inspector-wired call: method `methodName` on `target`, with the event's arguments.
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;

        internal void Invoke(object[] args, Type[] types)
        {
            if (target == null) return; // destroyed or missing target: skipped, as in Unity
            MethodInfo method = FindMethod(target.GetType(), methodName, types);
            if (method == null)
                throw new MissingMethodException(target.GetType().Name, methodName);
            method.Invoke(target, args);
        }

        static MethodInfo FindMethod(Type type, string name, Type[] types)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length != types.Length) continue;
                    bool ok = true;
                    for (int i = 0; i < ps.Length; i++)
                        if (!ps[i].ParameterType.IsAssignableFrom(types[i])) { ok = false; break; }
                    if (ok) return m;
                }
            }
            return null;
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] List<Delegate> m_RuntimeCalls = new List<Delegate>();

        protected abstract Type[] EventTypes { get; }

        List<Delegate> Runtime => m_RuntimeCalls ?? (m_RuntimeCalls = new List<Delegate>());

        protected void AddCall(Delegate call) { if (call != null) Runtime.Add(call); }

        // Removes the listeners added from code; the inspector-wired ones stay.
        public void RemoveAllListeners() { Runtime.Clear(); }

        internal void AddPersistent(Delegate call)
        {
            if (call == null) throw new ArgumentNullException(nameof(call));
            if (!(call.Target is Object target))
                throw new ArgumentException("Could not register callback " + call.Method.Name + " on " +
                                            call.Method.DeclaringType + ". The class does not derive from UnityEngine.Object");
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = call.Method.Name });
        }

        protected void InvokeAll(object[] args)
        {
            try
            {
                foreach (PersistentCall pc in m_PersistentCalls.ToArray())
                    pc.Invoke(args, EventTypes);
                foreach (Delegate d in Runtime.ToArray())
                    d.DynamicInvoke(args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                // A listener's own exception reaches the caller unwrapped, as in Unity.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        protected override Type[] EventTypes => Type.EmptyTypes;
        public void AddListener(UnityAction call) => AddCall(call);
        public void Invoke() => InvokeAll(new object[0]);
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        protected override Type[] EventTypes => new[] { typeof(T0) };
        public void AddListener(UnityAction<T0> call) => AddCall(call);
        public void Invoke(T0 arg0) => InvokeAll(new object[] { arg0 });
    }
}

namespace UnityEditor.Events
{
    using UnityEngine;
    using UnityEngine.Events;

    // Wires persistent (inspector) listeners: the call's target must be a UnityEngine.Object.
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) => unityEvent.AddPersistent(call);
    }
}
