// Stand-in for Unity's Transform and RectTransform: parent, ordered children, sibling index, local
// and world position/scale/rotation, Find by name or path.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a parent link and ordered children, composes the parents' local values into world
    /// rotation, scale and position, and keeps parentless live objects in Engine.Roots.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        Transform m_parent;
        internal readonly List<Transform> Children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => m_parent; set => SetParent(value, true); }
        public Transform root => m_parent == null ? this : m_parent.root;
        public int childCount => Children.Count;
        public Transform GetChild(int index) => Children[index];
        public IEnumerator GetEnumerator() => Children.ToList().GetEnumerator();

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Quaternion rotation
        {
            get => m_parent == null ? localRotation : m_parent.rotation * localRotation;
            set => localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// Turns by those euler angles about the object's own axes.
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public Vector3 lossyScale => m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale);
        public Vector3 position
        {
            get => m_parent == null ? localPosition : m_parent.TransformPoint(localPosition);
            set => localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
        }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = m_parent == null ? Vector3.one : m_parent.lossyScale;
                localScale = new Vector3(ps.x == 0 ? scale.x : scale.x / ps.x, ps.y == 0 ? scale.y : scale.y / ps.y, ps.z == 0 ? scale.z : scale.z / ps.z);
            }
            gameObject.Refresh();
        }

        internal void SetParentRaw(Transform p)
        {
            if (m_parent != null) m_parent.Children.Remove(this);
            else Engine.Roots.Remove(gameObject);
            m_parent = p;
            if (p != null) p.Children.Add(this);
            else if (!gameObject.m_isTemplate && !gameObject.m_destroyed) Engine.Roots.Add(gameObject);
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform stays where it is in this stub, unlike Unity, which reorders the
            // scene's root objects.
            if (m_parent == null) return;
            m_parent.Children.Remove(this);
            m_parent.Children.Insert(Mathf.Clamp(index, 0, m_parent.Children.Count), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetAsFirstSibling() => SetSiblingIndex(0);

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.Children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        internal void CopyLocal(Transform src)
        {
            localPosition = src.localPosition; localScale = src.localScale; localRotation = src.localRotation;
        }

        internal void TakeOver(Transform old, GameObject go)
        {
            m_gameObject = go;
            CopyLocal(old);
            m_parent = old.m_parent;
            if (m_parent != null) m_parent.Children[m_parent.Children.IndexOf(old)] = this;
            Children.AddRange(old.Children);
            foreach (var c in Children) c.m_parent = this;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition, sizeDelta = new Vector2(100, 100), pivot = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// offsetMin and offsetMax are plain fields in this stub, not derived from sizeDelta and
        /// anchoredPosition as they are in Unity.
        /// </summary>
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), offsetMin, offsetMax;
        /// <summary>
        /// Uses only sizeDelta and pivot, while Unity also adds the parent's size times (anchorMax
        /// - anchorMin).
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
    }
}
