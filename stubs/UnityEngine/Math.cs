// Stand-in for Unity's math types, in Unity's conventions: y up, z forward, left-handed, angles in
// degrees. System.Numerics does the arithmetic.
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        internal N.Vector3 Num { get { return new N.Vector3(x, y, z); } }
        internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return From(a.Num + b.Num); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return From(a.Num - b.Num); }
        public static Vector3 operator *(Vector3 a, float d) { return From(a.Num * d); }

        public static float Distance(Vector3 a, Vector3 b) { return N.Vector3.Distance(a.Num, b.Num); }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0)
                return target;
            return current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    public struct Quaternion
    {
        internal N.Quaternion q;

        internal Quaternion(N.Quaternion q) { this.q = q; }

        public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

        static N.Quaternion Axis(float x, float y, float z, float degrees)
        {
            return N.Quaternion.CreateFromAxisAngle(new N.Vector3(x, y, z), degrees * Mathf.Deg2Rad);
        }

        // Applies the Z turn first, then X, then Y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion(Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z));
        }

        /// <summary>
        /// Only the one-argument form exists; a zero forward vector yields NaN here, where Unity
        /// returns identity.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            N.Vector3 z = N.Vector3.Normalize(forward.Num);
            N.Vector3 x = N.Vector3.Cross(N.Vector3.UnitY, z);
            x = x.LengthSquared() < 1e-12f ? N.Vector3.UnitX : N.Vector3.Normalize(x);
            N.Vector3 y = N.Vector3.Cross(z, x);
            N.Matrix4x4 m = new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(m));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion(N.Quaternion.Normalize(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t))));
        }

        internal static Quaternion Inverse(Quaternion r) { return new Quaternion(N.Quaternion.Inverse(r.q)); }

        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
        public static Vector3 operator *(Quaternion r, Vector3 v) { return Vector3.From(N.Vector3.Transform(v.Num, r.q)); }

        // Angles in 0 to 360, read back in the order that Euler applies them.
        public Vector3 eulerAngles
        {
            get
            {
                N.Vector3 right = N.Vector3.Transform(N.Vector3.UnitX, q);
                N.Vector3 up = N.Vector3.Transform(N.Vector3.UnitY, q);
                N.Vector3 ahead = N.Vector3.Transform(N.Vector3.UnitZ, q);
                float x = (float)System.Math.Asin(System.Math.Clamp(-ahead.Y, -1f, 1f));
                float y = (float)System.Math.Atan2(ahead.X, ahead.Z);
                float z = (float)System.Math.Atan2(right.Y, up.Y);
                return new Vector3(Mathf.Repeat(x * Mathf.Rad2Deg, 360), Mathf.Repeat(y * Mathf.Rad2Deg, 360), Mathf.Repeat(z * Mathf.Rad2Deg, 360));
            }
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(System.Math.PI / 180);
        public const float Rad2Deg = (float)(180 / System.Math.PI);

        internal static float Clamp01(float t) { return t < 0 ? 0 : t > 1 ? 1 : t; }
        internal static float Repeat(float t, float length) { return t - (float)System.Math.Floor(t / length) * length; }

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        // Takes the shorter way round the circle.
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360);
            if (delta > 180)
                delta -= 360;
            return a + delta * Clamp01(t);
        }
    }

    public static class Random
    {
        /// <summary>
        /// The generator is unseeded and cannot be reseeded; Range throws when min is greater than
        /// max, as System.Random.Next does, where Unity's Range does not throw.
        /// </summary>
        static System.Random random = new System.Random();

        // The upper bound is left out.
        public static int Range(int min, int max) { return random.Next(min, max); }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do
                    v = new Vector3((float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1);
                while (Vector3.Distance(v, Vector3.zero) > 1);
                return v;
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color blue { get { return new Color(0, 0, 1, 1); } }
    }
}
