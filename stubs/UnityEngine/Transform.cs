// Stand-in for the Unity engine: Transform (the hierarchy, and world values computed from local ones through the parents).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        private Vector3 m_LocalPosition = Vector3.zero;
        private Quaternion m_LocalRotation = Quaternion.identity;
        private Vector3 m_LocalScale = Vector3.one;
        private Vector3 m_LocalEulerHint;
        private bool m_HasEulerHint;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null)
                return;
            List<Transform> siblings = parentTransform.children;
            siblings.Remove(this);
            siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentTransform))
                return;
            for (Transform t = p; t != null; t = t.parentTransform)
            {
                if (t == this)
                    return;
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            var before = Activation.Snapshot(gameObject);
            if (parentTransform is object)
                parentTransform.children.Remove(this);
            parentTransform = p;
            if (parentTransform is object)
                parentTransform.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
                localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            Activation.Apply(before);
        }

        // A child by name, or a path of names separated by '/'.
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                    return null;
                current = next;
            }
            return current;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; m_HasEulerHint = false; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        // Kept as set, as Unity keeps the angles it was given until the rotation changes otherwise.
        public Vector3 localEulerAngles
        {
            get { return m_HasEulerHint ? m_LocalEulerHint : m_LocalRotation.eulerAngles; }
            set
            {
                m_LocalRotation = Quaternion.Euler(value);
                m_LocalEulerHint = value;
                m_HasEulerHint = true;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? m_LocalPosition : parentTransform.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? m_LocalRotation : parentTransform.rotation * m_LocalRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return parentTransform == null ? localEulerAngles : rotation.eulerAngles; }
            set
            {
                if (parentTransform == null)
                    localEulerAngles = value;
                else
                    rotation = Quaternion.Euler(value);
            }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? m_LocalScale : Vector3.Scale(parentTransform.lossyScale, m_LocalScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction != Vector3.zero)
                rotation = Quaternion.LookRotation(direction, Vector3.up);
        }

        internal void CopyLocal(Transform source)
        {
            m_LocalPosition = source.m_LocalPosition;
            m_LocalRotation = source.m_LocalRotation;
            m_LocalScale = source.m_LocalScale;
            m_LocalEulerHint = source.m_LocalEulerHint;
            m_HasEulerHint = source.m_HasEulerHint;
        }

        private static float Divide(float value, float by)
        {
            return by == 0f ? 0f : value / by;
        }
    }
}
