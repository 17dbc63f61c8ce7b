// Plain stand-in for Unity (UnityEngine): the vector and rotation math that the game's scripts
// use, as Unity computes it. Not Unity itself.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public static readonly Vector3 forward = new Vector3(0, 0, 1);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

        public static Vector3 Normalize(Vector3 value)
        {
            float length = MathF.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z);
            return length > 1e-5f ? value / length : zero;
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        N.Quaternion q;
        public static readonly Quaternion identity = new Quaternion { q = N.Quaternion.Identity };

        // Degrees, turned about z, then x, then y, as Unity does.
        public static Quaternion Euler(float x, float y, float z)
        {
            const float toRadians = MathF.PI / 180;
            return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * toRadians, x * toRadians, z * toRadians) };
        }

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion { q = N.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0, 1)) };

        internal Quaternion Inverse() => new Quaternion { q = N.Quaternion.Inverse(q) };

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            N.Vector3 v = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), rotation.q);
            return new Vector3(v.X, v.Y, v.Z);
        }
    }
}
