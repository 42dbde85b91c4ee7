// Stand-in for UnityEngine.Transform and RectTransform: position, rotation and scale in a parent chain
// (world values computed through TRS matrices), children, Find; RectTransform's layout values are data.
using System.Collections.Generic;
using SN = System.Numerics;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 m_LocalPosition;
        Quaternion m_LocalRotation = Quaternion.identity;
        Vector3 m_LocalScale = Vector3.one;

        internal void CopyFrom(Transform other)
        {
            m_LocalPosition = other.m_LocalPosition;
            m_LocalRotation = other.m_LocalRotation;
            m_LocalScale = other.m_LocalScale;
            owner = other.owner;
            parentTransform = other.parentTransform;
            children.AddRange(other.children);
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(other)] = this;
            foreach (Transform c in children) c.parentTransform = this;
        }

        internal void CopyLocal(Transform other)
        {
            m_LocalPosition = other.m_LocalPosition;
            m_LocalRotation = other.m_LocalRotation;
            m_LocalScale = other.m_LocalScale;
            RectTransform a = this as RectTransform, b = other as RectTransform;
            if (a != null && b != null)
            {
                a.sizeDelta = b.sizeDelta; a.anchorMin = b.anchorMin; a.anchorMax = b.anchorMax;
                a.pivot = b.pivot;
            }
        }

        internal void SetParentQuiet(Transform p)
        {
            parentTransform = p;
            p.children.Add(this);
        }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        SN.Matrix4x4 LocalMatrix
        {
            get
            {
                return SN.Matrix4x4.CreateScale(m_LocalScale.x, m_LocalScale.y, m_LocalScale.z)
                    * SN.Matrix4x4.CreateFromQuaternion(new SN.Quaternion(m_LocalRotation.x, m_LocalRotation.y, m_LocalRotation.z, m_LocalRotation.w))
                    * SN.Matrix4x4.CreateTranslation(m_LocalPosition.x, m_LocalPosition.y, m_LocalPosition.z);
            }
        }

        internal SN.Matrix4x4 WorldMatrix { get { return parentTransform == null ? LocalMatrix : LocalMatrix * parentTransform.WorldMatrix; } }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null) return m_LocalPosition;
                return parentTransform.TransformPoint(m_LocalPosition);
            }
            set
            {
                m_LocalPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
            }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? m_LocalRotation : parentTransform.rotation * m_LocalRotation; }
            set { m_LocalRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? m_LocalScale : Vector3.Scale(parentTransform.lossyScale, m_LocalScale); }
        }

        /// <summary>
        /// The right and up setters turn only about the z axis, using the x and y parts of the
        /// value, where Unity rotates fully in 3D with Quaternion.FromToRotation.
        /// </summary>
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = FromTo(Vector3.right, value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = FromTo(Vector3.up, value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        static Quaternion FromTo(Vector3 from, Vector3 to)
        {
            float angle = Mathf.Atan2(to.y, to.x) - Mathf.Atan2(from.y, from.x);
            return Quaternion.Euler(0f, 0f, angle * Mathf.Rad2Deg);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            SN.Vector3 v = SN.Vector3.Transform(new SN.Vector3(p.x, p.y, p.z), WorldMatrix);
            return new Vector3(v.X, v.Y, v.Z);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            SN.Matrix4x4 inv;
            if (!SN.Matrix4x4.Invert(WorldMatrix, out inv)) return p - position;
            SN.Vector3 v = SN.Vector3.Transform(new SN.Vector3(p.x, p.y, p.z), inv);
            return new Vector3(v.X, v.Y, v.Z);
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }

        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTransform) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            EngineLoop.ChangeActivity(gameObject, () =>
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                else EngineLoop.RemoveRoot(gameObject);
                parentTransform = p;
                if (p != null) p.children.Add(this);
                else EngineLoop.AddRoot(gameObject);
            });
            if (worldPositionStays)
            {
                rotation = rot;
                position = pos;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }

        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in current.children)
                    if (c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                current = next;
            }
            return current;
        }
    }

    /// <summary>
    /// Anchors and pivot start at zero here, where a RectTransform newly added in Unity has them at
    /// (0.5, 0.5).
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
        public Vector2 pivot { get; set; }
    }
}
