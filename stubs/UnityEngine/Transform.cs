// Stand-in for UnityEngine.Transform (Unity is not here): local position/rotation/scale under a
// parent, world values derived through the parent chain, children in sibling order, Find by path.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Vector3 m_LocalPosition;
        [NonSerialized] internal Quaternion m_LocalRotation = Quaternion.identity;
        [NonSerialized] internal Vector3 m_LocalScale = Vector3.one;
        [NonSerialized] internal Transform parent_;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Transform() { }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parent_ == null ? m_LocalPosition : parent_.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = parent_ == null ? value : parent_.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parent_ == null ? m_LocalRotation : parent_.rotation * m_LocalRotation;
            set => m_LocalRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parent_ == null ? m_LocalScale : Vector3.Scale(parent_.lossyScale, m_LocalScale);

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = m_LocalRotation * Vector3.Scale(m_LocalScale, p) + m_LocalPosition;
            return parent_ == null ? q : parent_.TransformPoint(q);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parent_ != null) p = parent_.InverseTransformPoint(p);
            return Divide(Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition), m_LocalScale);
        }

        static Vector3 Divide(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public Transform parent { get => parent_; set => SetParent(value, true); }
        public Transform root { get { Transform t = this; while (t.parent_ != null) t = t.parent_; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        // Direct children by name, inactive ones too; "a/b" walks down.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.children) if (c.go.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        /// <summary>
        /// A root always reports 0 here; Unity gives its place among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() => parent_ == null ? 0 : parent_.children.IndexOf(this);

        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            bool before = go.activeInHierarchy;
            SetParentCore(parent, worldPositionStays);
            bool after = go.activeInHierarchy;
            if (!before && after) Engine.WakeTree(go);
            else if (before && !after) Engine.SleepTree(go);
        }

        internal void SetParentCore(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, parent_)) return;
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            parent_?.children.Remove(this);
            parent_ = parent;
            parent?.children.Add(this);
            if (!worldPositionStays) return;
            position = p;
            rotation = r;
            m_LocalScale = parent == null ? s : Divide(s, parent.lossyScale);
        }
    }
}
