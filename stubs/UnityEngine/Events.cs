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
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public enum PersistentListenerMode { EventDefined, Void, Object, Int, Float, String, Bool }

    // One inspector-wired call: method `methodName` on `target`.
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public PersistentListenerMode mode;
        public Object objectArgument;
        public int intArgument;
        public float floatArgument;
        public string stringArgument;
        public bool boolArgument;

        internal void Invoke(object[] eventArgs, Type[] eventTypes)
        {
            if (target == null) return; // destroyed or missing target: skipped, as in Unity
            object[] args;
            Type[] types;
            switch (mode)
            {
                case PersistentListenerMode.EventDefined: args = eventArgs; types = eventTypes; break;
                case PersistentListenerMode.Void: args = new object[0]; types = Type.EmptyTypes; break;
                case PersistentListenerMode.Object:
                    args = new object[] { objectArgument == null ? null : objectArgument };
                    types = new[] { objectArgument != null ? objectArgument.GetType() : typeof(Object) };
                    break;
                case PersistentListenerMode.Int: args = new object[] { intArgument }; types = new[] { typeof(int) }; break;
                case PersistentListenerMode.Float: args = new object[] { floatArgument }; types = new[] { typeof(float) }; break;
                case PersistentListenerMode.String: args = new object[] { stringArgument }; types = new[] { typeof(string) }; break;
                default: args = new object[] { boolArgument }; types = new[] { typeof(bool) }; break;
            }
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
        protected void RemoveCall(Delegate call) { Runtime.RemoveAll(d => d.Equals(call)); }

        // Removes the listeners added from code; the inspector-wired ones stay.
        public void RemoveAllListeners() { Runtime.Clear(); }

        public int GetPersistentEventCount() => m_PersistentCalls.Count;

        internal void AddPersistent(Delegate call, PersistentListenerMode mode, Action<PersistentCall> setArgument)
        {
            if (call == null) throw new ArgumentNullException(nameof(call));
            if (!(call.Target is Object target))
                throw new ArgumentException("Could not register callback " + call.Method.Name + " on " +
                                            call.Method.DeclaringType + ". The class does not derive from UnityEngine.Object");
            var pc = new PersistentCall { target = target, methodName = call.Method.Name, mode = mode };
            setArgument?.Invoke(pc);
            m_PersistentCalls.Add(pc);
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
        public void RemoveListener(UnityAction call) => RemoveCall(call);
        public void Invoke() => InvokeAll(new object[0]);
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        protected override Type[] EventTypes => new[] { typeof(T0) };
        public void AddListener(UnityAction<T0> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);
        public void Invoke(T0 arg0) => InvokeAll(new object[] { arg0 });
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        protected override Type[] EventTypes => new[] { typeof(T0), typeof(T1) };
        public void AddListener(UnityAction<T0, T1> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0, T1> call) => RemoveCall(call);
        public void Invoke(T0 arg0, T1 arg1) => InvokeAll(new object[] { arg0, arg1 });
    }
}

namespace UnityEditor.Events
{
    using UnityEngine;
    using UnityEngine.Events;

    // Wires persistent (inspector) listeners: the call's target must be a UnityEngine.Object.
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) =>
            unityEvent.AddPersistent(call, PersistentListenerMode.EventDefined, null);
        public static void AddPersistentListener<T0>(UnityEvent<T0> unityEvent, UnityAction<T0> call) =>
            unityEvent.AddPersistent(call, PersistentListenerMode.EventDefined, null);
        public static void AddPersistentListener<T0, T1>(UnityEvent<T0, T1> unityEvent, UnityAction<T0, T1> call) =>
            unityEvent.AddPersistent(call, PersistentListenerMode.EventDefined, null);
        public static void AddVoidPersistentListener(UnityEventBase unityEvent, UnityAction call) =>
            unityEvent.AddPersistent(call, PersistentListenerMode.Void, null);
        public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument) =>
            unityEvent.AddPersistent(call, PersistentListenerMode.Int, pc => pc.intArgument = argument);
        public static void AddFloatPersistentListener(UnityEventBase unityEvent, UnityAction<float> call, float argument) =>
            unityEvent.AddPersistent(call, PersistentListenerMode.Float, pc => pc.floatArgument = argument);
        public static void AddStringPersistentListener(UnityEventBase unityEvent, UnityAction<string> call, string argument) =>
            unityEvent.AddPersistent(call, PersistentListenerMode.String, pc => pc.stringArgument = argument);
        public static void AddBoolPersistentListener(UnityEventBase unityEvent, UnityAction<bool> call, bool argument) =>
            unityEvent.AddPersistent(call, PersistentListenerMode.Bool, pc => pc.boolArgument = argument);
        public static void AddObjectPersistentListener<T>(UnityEventBase unityEvent, UnityAction<T> call, T argument) where T : Object =>
            unityEvent.AddPersistent(call, PersistentListenerMode.Object, pc => pc.objectArgument = argument);
    }
}
