// Stand-in for UnityEngine (UnityEngine.Object): identity, Unity's null rules once destroyed,
// Instantiate (hierarchy clone with reference remapping), deferred Destroy, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal int m_InstanceID = ++s_NextId;
        internal bool m_Destroyed;
        string m_Name = "";

        public Object() { }

        public string name
        {
            get => this is Component c && c.m_GameObject != null ? c.m_GameObject.name : m_Name;
            set
            {
                if (this is Component c && c.m_GameObject != null) c.m_GameObject.name = value;
                else m_Name = value ?? "";
            }
        }

        public int GetInstanceID() => m_InstanceID;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) =>
            other is Object o ? this == o : other == null && m_Destroyed;

        public override int GetHashCode() => m_InstanceID;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        // ---- Destroy ----

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineLoop.QueueDestroy(obj, t);
        }

        /// <summary>
        /// This stub marks any object, child or not, where Unity honours this only for root
        /// objects, or components on them, and logs a warning otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.m_DontDestroyOnLoad = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var result = new List<T>();
            foreach (var go in EngineLoop.s_Objects.ToArray())
            {
                if (go.m_IsAsset || go.m_Destroyed || !go.activeInHierarchy) continue;
                if (go is T g) result.Add(g);
                foreach (var c in go.m_Components) if (c is T t) result.Add(t);
            }
            return result.ToArray();
        }

        // ---- Instantiate ----

        public static Object Instantiate(Object original) => Clone(original, null, false, null, null);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) =>
            Clone(original, parent, instantiateInWorldSpace, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Clone(original, null, false, position, rotation);

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Instantiate((Object)original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Instantiate((Object)original, position, rotation);

        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            // The field-for-field copy below takes private fields too and shares lists and arrays
            // with the original, where Unity copies only serialized fields, and by value.
            if (srcGo == null)
            {
                // Plain assets (materials, sprites...): a field-for-field copy.
                var copy = (Object)original.MemberwiseClone();
                copy.m_InstanceID = ++s_NextId;
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }

            EngineLoop.SuspendAwake();
            try
            {
                var map = new Dictionary<Object, Object>();
                var pairs = new List<(Component src, Component dst)>();
                GameObject root = CloneTree(srcGo, map, pairs);
                root.name = srcGo.name + "(Clone)";
                foreach (var (src, dst) in pairs) CopyFields(src, dst, map);

                Transform t = root.transform, st = srcGo.transform;
                Vector3 worldPos = st.position;
                Quaternion worldRot = st.rotation;
                if (parent != null)
                {
                    t.SetParent(parent, false);
                    if (worldStays) { t.position = worldPos; t.rotation = worldRot; }
                }
                else
                {
                    t.position = position ?? worldPos;
                    t.rotation = rotation ?? worldRot;
                }
                foreach (var (src, dst) in pairs)
                    if (dst is MonoBehaviour mb) EngineLoop.Wake(mb);
                return map[original];
            }
            finally { EngineLoop.ResumeAwake(); }
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, false, src.transform.GetType());
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            pairs.Add((src.transform, go.transform));
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = go.AttachNew(c.GetType());
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in src.transform.m_Children.ToArray())
            {
                var cc = CloneTree(child.gameObject, map, pairs);
                cc.transform.AttachTo(go.transform);
            }
            return go;
        }

        // Core bookkeeping fields are not copied; everything declared in game and other stand-in types is.
        static readonly HashSet<Type> s_CoreTypes = new HashSet<Type>
        {
            typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(GameObject),
        };

        /// <summary>
        /// This stub copies private and readonly fields along with public ones, where Unity's
        /// Instantiate copies only what it serializes (public or [SerializeField] fields, not
        /// readonly ones) and leaves the rest at their initializers.
        /// </summary>
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
            if (src is Transform st)
            {
                var dt = (Transform)dst;
                dt.m_LocalPosition = st.m_LocalPosition;
                dt.m_LocalRotation = st.m_LocalRotation;
                dt.m_LocalScale = st.m_LocalScale;
            }
            var seen = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            for (Type t = src.GetType(); t != null && !s_CoreTypes.Contains(t); t = t.BaseType)
            {
                if (t == typeof(Transform)) continue;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue; // [NonSerialized]: the clone keeps its own initial value
                    object value = f.GetValue(src);
                    if (!IsCopied(value, f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(value, map, seen));
                }
            }
        }

        // Values Unity would serialize (plus delegates); other reference objects keep the clone's own
        // constructed value, as Unity leaves unserialized fields at their initializers.
        static bool IsCopied(object value, Type fieldType)
        {
            // A null list, array or serializable-class field stays null in the clone, where
            // Unity's serializer fills such a field with an empty or new instance.
            if (value == null) return !fieldType.IsValueType;
            Type vt = value.GetType();
            return vt.IsValueType || value is string || value is Object || value is Delegate || value is Array
                || IsList(vt) || IsSerializableClass(vt);
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static bool IsSerializableClass(Type t) =>
            t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;

        static object CopyValue(object value, Dictionary<Object, Object> map, Dictionary<object, object> seen)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (value is Delegate d) return RemapDelegate(d, map);
            // A list, array or serializable object reached twice gives one shared copy here, and
            // cycles are kept, where Unity copies each field by value and so splits shared
            // instances apart.
            if (seen.TryGetValue(value, out var done)) return done;
            if (value is Array arr)
            {
                var copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                seen[value] = copy;
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, seen), i);
                return copy;
            }
            Type vt = value.GetType();
            if (IsList(vt))
            {
                var src = (IList)value;
                var copy = (IList)Activator.CreateInstance(vt);
                seen[value] = copy;
                foreach (var item in src) copy.Add(CopyValue(item, map, seen));
                return copy;
            }
            if (IsSerializableClass(vt))
            {
                object copy = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(vt, true)
                    : RuntimeHelpers.GetUninitializedObject(vt);
                seen[value] = copy;
                for (Type t = vt; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsNotSerialized) f.SetValue(copy, CopyValue(f.GetValue(value), map, seen));
                return copy;
            }
            return value;
        }

        // A delegate whose target is an object of the cloned hierarchy is re-bound to the clone
        // (like Unity's persistent listeners); any other delegate is shared.
        static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (var part in d.GetInvocationList())
            {
                Delegate p = part;
                if (part.Target is Object t && map.TryGetValue(t, out var clone))
                    p = Delegate.CreateDelegate(part.GetType(), clone, part.Method);
                result = Delegate.Combine(result, p);
            }
            return result;
        }
    }
}
