// Stand-in for the engine's rotation and matrix math (UnityEngine.Quaternion, Matrix4x4), plus Color and LayerMask.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized;
            float h = angle * Mathf.Deg2Rad * 0.5f;
            float s = Mathf.Sin(h);
            return new Quaternion(n.x * s, n.y * s, n.z * s, Mathf.Cos(h));
        }

        // The engine's order: z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 c0 = this * Vector3.right;
                Vector3 c1 = this * Vector3.up;
                Vector3 c2 = this * Vector3.forward;
                float ex = (float)Math.Asin(Mathf.Clamp(-c2.y, -1f, 1f)) * Mathf.Rad2Deg;
                float ey;
                float ez;
                if (Mathf.Abs(c2.y) < 0.9999f)
                {
                    ey = Mathf.Atan2(c2.x, c2.z) * Mathf.Rad2Deg;
                    ez = Mathf.Atan2(c0.y, c1.y) * Mathf.Rad2Deg;
                }
                else
                {
                    ey = Mathf.Atan2(-c0.z, c0.x) * Mathf.Rad2Deg;
                    ez = 0f;
                }
                return new Vector3(Normalise(ex), Normalise(ey), Normalise(ez));
            }
            set { this = Euler(value); }
        }

        static float Normalise(float a)
        {
            a = Mathf.Repeat(a, 360f);
            return Mathf.Abs(a - 360f) < 1e-3f || Mathf.Abs(a) < 1e-4f ? 0f : a;
        }

        /// <summary>
        /// Unity also offers LookRotation(forward), with up defaulting to Vector3.up; this stub has
        /// only the two-argument form.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            Vector3 zAxis = forward.normalized;
            Vector3 xAxis = Vector3.Cross(up, zAxis).normalized;
            if (zAxis.sqrMagnitude == 0f || xAxis.sqrMagnitude == 0f)
            {
                return identity;
            }
            Vector3 yAxis = Vector3.Cross(zAxis, xAxis);
            return FromAxes(xAxis, yAxis, zAxis);
        }

        internal static Quaternion FromAxes(Vector3 a, Vector3 b, Vector3 c)
        {
            float trace = a.x + b.y + c.z;
            Quaternion q;
            if (trace > 0f)
            {
                float s = Mathf.Sqrt(trace + 1f) * 2f;
                q = new Quaternion((b.z - c.y) / s, (c.x - a.z) / s, (a.y - b.x) / s, 0.25f * s);
            }
            else if (a.x > b.y && a.x > c.z)
            {
                float s = Mathf.Sqrt(1f + a.x - b.y - c.z) * 2f;
                q = new Quaternion(0.25f * s, (b.x + a.y) / s, (c.x + a.z) / s, (b.z - c.y) / s);
            }
            else if (b.y > c.z)
            {
                float s = Mathf.Sqrt(1f + b.y - a.x - c.z) * 2f;
                q = new Quaternion((b.x + a.y) / s, 0.25f * s, (c.y + b.z) / s, (c.x - a.z) / s);
            }
            else
            {
                float s = Mathf.Sqrt(1f + c.z - a.x - b.y) * 2f;
                q = new Quaternion((c.x + a.z) / s, (c.y + b.z) / s, 0.25f * s, (a.y - b.x) / s);
            }
            return q;
        }

        public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

        public static float Angle(Quaternion a, Quaternion b)
        {
            float d = Mathf.Min(Mathf.Abs(Dot(a, b)), 1f);
            return d > 0.999999f ? 0f : (float)Math.Acos(d) * 2f * Mathf.Rad2Deg;
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float d = Dot(a, b);
            if (d < 0f)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                d = -d;
            }
            float wa;
            float wb;
            if (d > 0.9995f)
            {
                wa = 1f - t;
                wb = t;
            }
            else
            {
                float theta = (float)Math.Acos(d);
                float s = Mathf.Sin(theta);
                wa = Mathf.Sin((1f - t) * theta) / s;
                wb = Mathf.Sin(t * theta) / s;
            }
            Quaternion r = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
            float m = Mathf.Sqrt(Dot(r, r));
            return new Quaternion(r.x / m, r.y / m, r.z / m, r.w / m);
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = Angle(from, to);
            if (angle == 0f) return to;
            // Slerp here clamps t to 0..1, so a negative maxDegreesDelta leaves the result at
            // from. Unity's RotateTowards uses an unclamped slerp and turns away from to in that
            // case.
            return Slerp(from, to, Mathf.Min(1f, maxDegreesDelta / angle));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }

        public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
        public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
        public override bool Equals(object o) { return o is Quaternion q && this == q; }
        public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
        /// <summary>
        /// Unity's Quaternion.ToString prints the four components x, y, z and w; this stub prints
        /// the Euler angles instead, so the output text differs.
        /// </summary>
        public override string ToString() { return eulerAngles.ToString(); }
    }

    // An affine transform: a 3x3 linear part (columns c0..c2) and a translation.
    public struct Matrix4x4
    {
        internal Vector3 c0;
        internal Vector3 c1;
        internal Vector3 c2;
        internal Vector3 t;

        public static Matrix4x4 identity { get { return new Matrix4x4 { c0 = Vector3.right, c1 = Vector3.up, c2 = Vector3.forward, t = Vector3.zero }; } }

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            return new Matrix4x4 { c0 = q * Vector3.right * s.x, c1 = q * Vector3.up * s.y, c2 = q * Vector3.forward * s.z, t = pos };
        }

        public Vector3 MultiplyVector(Vector3 v) { return c0 * v.x + c1 * v.y + c2 * v.z; }
        public Vector3 MultiplyPoint3x4(Vector3 p) { return MultiplyVector(p) + t; }

        /// <summary>
        /// Unity's Matrix4x4 is a full 4x4 matrix. This stub takes the bottom row as 0, 0, 0, 1, so
        /// a projective matrix cannot be held or multiplied here.
        /// </summary>
        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            return new Matrix4x4 { c0 = a.MultiplyVector(b.c0), c1 = a.MultiplyVector(b.c1), c2 = a.MultiplyVector(b.c2), t = a.MultiplyPoint3x4(b.t) };
        }

        public Matrix4x4 inverse
        {
            get
            {
                // Rows of the inverse of the linear part are the cross products of its columns over the determinant.
                Vector3 r0 = Vector3.Cross(c1, c2);
                Vector3 r1 = Vector3.Cross(c2, c0);
                Vector3 r2 = Vector3.Cross(c0, c1);
                float det = Vector3.Dot(c0, r0);
                if (det == 0f) return identity;
                r0 /= det;
                r1 /= det;
                r2 /= det;
                Matrix4x4 m = new Matrix4x4
                {
                    c0 = new Vector3(r0.x, r1.x, r2.x),
                    c1 = new Vector3(r0.y, r1.y, r2.y),
                    c2 = new Vector3(r0.z, r1.z, r2.z)
                };
                m.t = -m.MultiplyVector(t);
                return m;
            }
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public static Color red { get { return new Color(1f, 0f, 0f); } }
        public static Color green { get { return new Color(0f, 1f, 0f); } }
        public static Color blue { get { return new Color(0f, 0f, 1f); } }
        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f); } }
        public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f); } }
        public static Color magenta { get { return new Color(1f, 0f, 1f); } }
        public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

        public static bool operator ==(Color a, Color b) { return Mathf.Abs(a.r - b.r) < 1e-5f && Mathf.Abs(a.g - b.g) < 1e-5f && Mathf.Abs(a.b - b.b) < 1e-5f && Mathf.Abs(a.a - b.a) < 1e-5f; }
        public static bool operator !=(Color a, Color b) { return !(a == b); }
        public override bool Equals(object o) { return o is Color c && this == c; }
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        public override string ToString() { return value.ToString(); }
    }
}
