// Stand-in for the Unity engine: Transform (hierarchy in sibling order, local and world position/rotation/scale).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        Vector3 _localPosition;
        Quaternion _localRotation = new Quaternion(0, 0, 0, 1);
        Vector3 _localScale = new Vector3(1, 1, 1);
        Vector3 _eulerHint;                 // last localEulerAngles set, returned while the rotation is unchanged
        Quaternion _eulerHintRotation;
        bool _hasEulerHint;

        protected Transform() { }

        public Transform parent { get => _parent; set => SetParent(value, true); }
        public int childCount => _children.Count;
        public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();
        public void SetAsLastSibling()
        {
            // A root transform keeps its place in this stub, while Unity moves it to the end of
            // the scene's root objects.
            if (_parent == null) return;
            _parent._children.Remove(this);
            _parent._children.Add(this);
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == _parent) return;
            for (var a = p; a != null; a = a._parent) if (a == this) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = p == null ? new Vector3(1, 1, 1) : p.lossyScale;
                _localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            _go.RefreshActive();
        }

        internal void SetParentRaw(Transform p)
        {
            _parent?._children.Remove(this);
            _parent = p;
            p?._children.Add(this);
        }

        /// Child by name, or by a "a/b" path.
        public Transform FindChild(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                Transform found = null;
                foreach (var c in t._children) if (c.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public Vector3 localScale { get => _localScale; set => _localScale = value; }

        public Vector3 position
        {
            get => _parent == null ? _localPosition : _parent.TransformPoint(_localPosition);
            set => _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get { var r = _localRotation; for (var t = _parent; t != null; t = t._parent) r = Mul(t._localRotation, r); return r; }
            // The rotation setter is internal in this stub, while Unity's Transform.rotation can
            // be set from any code.
            internal set => _localRotation = _parent == null ? value : Mul(Inverse(_parent.rotation), value);
        }

        internal Vector3 lossyScale
        {
            get
            {
                var s = _localScale;
                for (var t = _parent; t != null; t = t._parent) s = new Vector3(s.x * t._localScale.x, s.y * t._localScale.y, s.z * t._localScale.z);
                return s;
            }
        }

        public Vector3 eulerAngles { get => ToEuler(rotation); set => rotation = Euler(value); }

        public Vector3 localEulerAngles
        {
            get => _hasEulerHint && SameRotation(_eulerHintRotation, _localRotation) ? _eulerHint : ToEuler(_localRotation);
            set
            {
                _localRotation = Euler(value);
                _eulerHint = value;
                _eulerHintRotation = _localRotation;
                _hasEulerHint = true;
            }
        }

        public void Rotate(Vector3 eulers) => _localRotation = Mul(_localRotation, Euler(eulers));
        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

        /// Turns about a world axis through a world point.
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = AngleAxis(angle, axis);
            var d = Rot(q, Sub(position, point));
            position = new Vector3(point.x + d.x, point.y + d.y, point.z + d.z);
            rotation = Mul(q, rotation);
        }

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            var f = Sub(worldPosition, position);
            if (Dot(f, f) < 1e-12f) return;
            rotation = LookRotation(f, new Vector3(0, 1, 0));
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            for (var t = this; t != null; t = t._parent)
            {
                var r = Rot(t._localRotation, new Vector3(p.x * t._localScale.x, p.y * t._localScale.y, p.z * t._localScale.z));
                p = new Vector3(r.x + t._localPosition.x, r.y + t._localPosition.y, r.z + t._localPosition.z);
            }
            return p;
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            var chain = new List<Transform>();
            for (var t = this; t != null; t = t._parent) chain.Insert(0, t);
            foreach (var t in chain)
            {
                var r = Rot(Inverse(t._localRotation), Sub(p, t._localPosition));
                p = new Vector3(Div(r.x, t._localScale.x), Div(r.y, t._localScale.y), Div(r.z, t._localScale.z));
            }
            return p;
        }

        internal virtual void CopyLocal(Transform from)
        {
            _localPosition = from._localPosition;
            _localRotation = from._localRotation;
            _localScale = from._localScale;
            _eulerHint = from._eulerHint;
            _eulerHintRotation = from._eulerHintRotation;
            _hasEulerHint = from._hasEulerHint;
        }

        // Quaternion math on x, y, z, w (Unity's conventions: left-handed, Euler angles applied Z, then X, then Y).
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        static Vector3 Sub(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        static Vector3 Norm(Vector3 v) { var l = MathF.Sqrt(Dot(v, v)); return l < 1e-9f ? v : new Vector3(v.x / l, v.y / l, v.z / l); }
        static Quaternion Q(Quaternion q) => q.x == 0 && q.y == 0 && q.z == 0 && q.w == 0 ? new Quaternion(0, 0, 0, 1) : q;
        static bool SameRotation(Quaternion a, Quaternion b) => a.x == b.x && a.y == b.y && a.z == b.z && a.w == b.w;

        static Quaternion Mul(Quaternion a, Quaternion b)
        {
            a = Q(a); b = Q(b);
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        static Quaternion Inverse(Quaternion q) { q = Q(q); return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        static Vector3 Rot(Quaternion q, Vector3 v)
        {
            q = Q(q);
            var u = new Vector3(q.x, q.y, q.z);
            var t = Cross(u, v);
            t = new Vector3(2 * t.x, 2 * t.y, 2 * t.z);
            var c = Cross(u, t);
            return new Vector3(v.x + q.w * t.x + c.x, v.y + q.w * t.y + c.y, v.z + q.w * t.z + c.z);
        }

        static Quaternion AngleAxis(float degrees, Vector3 axis)
        {
            axis = Norm(axis);
            float h = degrees * MathF.PI / 360f, s = MathF.Sin(h);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(h));
        }

        static Quaternion Euler(Vector3 e) =>
            Mul(AngleAxis(e.y, new Vector3(0, 1, 0)), Mul(AngleAxis(e.x, new Vector3(1, 0, 0)), AngleAxis(e.z, new Vector3(0, 0, 1))));

        static Vector3 ToEuler(Quaternion q)
        {
            q = Q(q);
            float x = q.x, y = q.y, z = q.z, w = q.w;
            float sx = Math.Clamp(2 * (w * x - y * z), -1f, 1f);
            float ax, ay, az;
            if (MathF.Abs(sx) > 0.99999f)
            {
                ax = MathF.Sign(sx) * MathF.PI / 2;
                ay = MathF.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
                az = 0;
            }
            else
            {
                ax = MathF.Asin(sx);
                ay = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                az = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
            }
            return new Vector3(Deg(ax), Deg(ay), Deg(az));
        }

        static float Deg(float radians)
        {
            var d = radians * 180f / MathF.PI % 360f;
            return d < 0 ? d + 360f : d;
        }

        static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            var f = Norm(forward);
            var r = Cross(up, f);
            r = Dot(r, r) < 1e-12f ? new Vector3(1, 0, 0) : Norm(r);
            var u = Cross(f, r);
            // Columns r, u, f of the rotation matrix.
            float m00 = r.x, m11 = u.y, m22 = f.z, trace = m00 + m11 + m22;
            if (trace > 0)
            {
                float s = MathF.Sqrt(trace + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (m00 > m11 && m00 > m22)
            {
                float s = MathF.Sqrt(1 + m00 - m11 - m22) * 2;
                return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (m11 > m22)
            {
                float s = MathF.Sqrt(1 + m11 - m00 - m22) * 2;
                return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            float s2 = MathF.Sqrt(1 + m22 - m00 - m11) * 2;
            return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2);
        }
    }
}
