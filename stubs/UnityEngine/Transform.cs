// Stand-in for UnityEngine (Transform, RectTransform): parent/child hierarchy with real local/world
// position, rotation and scale math.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_LocalPosition = new Vector3(0f, 0f, 0f);
        internal Quaternion m_LocalRotation = new Quaternion(0f, 0f, 0f, 1f);
        internal Vector3 m_LocalScale = new Vector3(1f, 1f, 1f);
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        protected Transform() { }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Vector3 forward => rotation * new Vector3(0f, 0f, 1f);
        public Vector3 up => rotation * new Vector3(0f, 1f, 0f);

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x != 0f ? local.x / s.x : 0f, s.y != 0f ? local.y / s.y : 0f, s.z != 0f ? local.z / s.z : 0f);
        }

        /// <summary>Rotates about an axis given in local space (Space.Self).</summary>
        public void Rotate(Vector3 axis, float angle) =>
            m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);

        // ---- hierarchy ----

        public Transform parent
        {
            get => m_Parent;
            set => SetParent(value, true);
        }

        public int childCount => m_Children.Count;

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count)
                throw new UnityException("Transform child out of bounds");
            return m_Children[index];
        }

        /// <summary>
        /// Every root gives 0 here. In Unity, a root transform gives its index among the scene's
        /// root objects.
        /// </summary>
        public int GetSiblingIndex() => m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this);

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            for (Transform t = p; t != null; t = t.m_Parent)
                if (t == this) return; // cannot parent to own descendant
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool before = m_GameObject.activeInHierarchy;
            AttachTo(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                if (p != null)
                {
                    Vector3 ps = p.lossyScale;
                    m_LocalScale = new Vector3(ps.x != 0f ? scale.x / ps.x : 0f, ps.y != 0f ? scale.y / ps.y : 0f, ps.z != 0f ? scale.z / ps.z : 0f);
                }
                else m_LocalScale = scale;
            }
            bool after = m_GameObject.activeInHierarchy;
            if (before != after && m_GameObject.IsLive)
            {
                if (after) EngineLoop.ActivateTree(m_GameObject);
                else EngineLoop.DeactivateTree(m_GameObject);
            }
        }

        /// <summary>Structural re-parenting (no position adjustment, no messages).</summary>
        internal void AttachTo(Transform p)
        {
            m_Parent?.m_Children.Remove(this);
            m_Parent = p != null && !p.m_Destroyed ? p : null;
            m_Parent?.m_Children.Add(this);
        }

        /// <summary>Finds a child by name or "a/b" path; inactive children are found too.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.m_Children)
                    if (c.m_GameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        // Unity enumerates children by index over the live list.
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < m_Children.Count; i++) yield return m_Children[i];
        }
    }

    public sealed class RectTransform : Transform
    {
        Vector2 m_SizeDelta = new Vector2(100f, 100f);

        public RectTransform() { }

        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
    }

    public class UnityException : System.Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
