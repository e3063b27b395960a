// Stand-in for the engine's Transform: the parent/child tree of GameObjects with local position,
// Euler rotation (applied Z, then X, then Y, as in the engine) and scale. Setting `parent` keeps
// the world position and scale, as the engine does; world rotation is kept exactly only for
// rotations about Z (the only kind a 2D UI uses).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        private Vector3 m_LocalPosition = Vector3.zero;
        private Vector3 m_LocalEuler = Vector3.zero;
        private Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                var t = this;
                while (t.m_Parent != null) t = t.m_Parent;
                return t;
            }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException here, where
            // Unity throws a UnityException saying the transform child is out of bounds.
            return m_Children[index];
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent)) return;
            for (var t = p; t != null; t = t.m_Parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: a transform cannot be parented to itself or to one of its children.");
                    return;
                }
            }

            Vector3 worldPos = position, worldScale = lossyScale, worldEuler = SummedEuler();
            if (m_Parent != null) Engine.RemoveRef(m_Parent.m_Children, this);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = worldPos;
                var ps = p == null ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
                m_LocalEuler = p == null ? worldEuler : worldEuler - p.SummedEuler();
            }

            Engine.OnHierarchyActiveChanged(m_GameObject);
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 localEulerAngles
        {
            // In this stub the value can only be written; Unity's localEulerAngles can also be
            // read.
            set { m_LocalEuler = value; }
        }

        public Vector3 localScale
        {
            // In this stub the value can only be written; Unity's localScale can also be read.
            set { m_LocalScale = value; }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Vector3 lossyScale
        {
            get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        /// <summary>A point in this transform's local space to world space.</summary>
        public Vector3 TransformPoint(Vector3 p)
        {
            var v = m_LocalPosition + Rotate(Vector3.Scale(p, m_LocalScale), m_LocalEuler);
            return m_Parent == null ? v : m_Parent.TransformPoint(v);
        }

        /// <summary>A world point to this transform's local space.</summary>
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = (m_Parent == null ? p : m_Parent.InverseTransformPoint(p)) - m_LocalPosition;
            v = InverseRotate(v, m_LocalEuler);
            return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
        }

        internal override void CopyEngineState(Component source)
        {
            var s = (Transform)source;
            m_LocalPosition = s.m_LocalPosition;
            m_LocalEuler = s.m_LocalEuler;
            m_LocalScale = s.m_LocalScale;
        }

        private Vector3 SummedEuler()
        {
            return m_Parent == null ? m_LocalEuler : m_Parent.SummedEuler() + m_LocalEuler;
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        private static Vector3 Rotate(Vector3 v, Vector3 euler)
        {
            v = RotZ(v, euler.z);
            v = RotX(v, euler.x);
            return RotY(v, euler.y);
        }

        private static Vector3 InverseRotate(Vector3 v, Vector3 euler)
        {
            v = RotY(v, -euler.y);
            v = RotX(v, -euler.x);
            return RotZ(v, -euler.z);
        }

        private static Vector3 RotZ(Vector3 v, float deg)
        {
            if (deg == 0f) return v;
            double a = deg * System.Math.PI / 180.0, c = System.Math.Cos(a), s = System.Math.Sin(a);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }

        private static Vector3 RotX(Vector3 v, float deg)
        {
            if (deg == 0f) return v;
            double a = deg * System.Math.PI / 180.0, c = System.Math.Cos(a), s = System.Math.Sin(a);
            return new Vector3(v.x, (float)(v.y * c - v.z * s), (float)(v.y * s + v.z * c));
        }

        private static Vector3 RotY(Vector3 v, float deg)
        {
            if (deg == 0f) return v;
            double a = deg * System.Math.PI / 180.0, c = System.Math.Cos(a), s = System.Math.Sin(a);
            return new Vector3((float)(v.x * c + v.z * s), v.y, (float)(-v.x * s + v.z * c));
        }
    }
}
