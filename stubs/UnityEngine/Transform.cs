// Stand-in for Unity's Transform: local position, rotation and scale in a parent/child hierarchy.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                // World position and rotation are kept across the change but world scale is not,
                // unlike Unity, which also adjusts localScale.
                Vector3 pos = position;
                Quaternion rot = rotation;
                if (m_Parent != null) m_Parent.m_Children.Remove(this);
                m_Parent = value;
                if (value != null) value.m_Children.Add(this);
                position = pos;
                rotation = rot;
            }
        }

        Vector3 Scaled(Vector3 v)
        {
            for (Transform t = m_Parent; t != null; t = t.m_Parent) v = Vector3.Scale(v, t.localScale);
            return v;
        }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
            set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(localScale, Scaled(point));
        }
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 scale = Scaled(localScale);
            return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
        }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir);
        }
        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        public Transform GetChild(int index) { return m_Children[index]; }
        /// <summary>
        /// Only a direct child's exact name matches. Unity's Find also follows paths such as "a/b".
        /// </summary>
        public Transform Find(string n) { return m_Children.FirstOrDefault(c => c.name == n); }

        internal IEnumerable<Transform> Subtree()
        {
            yield return this;
            foreach (Transform c in m_Children.ToList())
                foreach (Transform t in c.Subtree()) yield return t;
        }
    }
}
