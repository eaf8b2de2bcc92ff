// A plain stand-in for the Unity engine: vectors, rotations and Mathf, on Unity's axes (x right, y up, z forward).
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");

        internal Numerics.Vector3 ToNumerics() => new Numerics.Vector3(x, y, z);
        internal static Vector3 From(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    [Serializable]
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        Quaternion(Numerics.Quaternion q)
        {
            x = q.X;
            y = q.Y;
            z = q.Z;
            w = q.W;
        }

        public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

        Numerics.Quaternion ToNumerics() => new Numerics.Quaternion(x, y, z, w);

        /// <summary>Rotates about z, then x, then y, in degrees.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(Axis(Numerics.Vector3.UnitY, y) * Axis(Numerics.Vector3.UnitX, x) * Axis(Numerics.Vector3.UnitZ, z));

        static Numerics.Quaternion Axis(Numerics.Vector3 axis, float degrees) =>
            Numerics.Quaternion.CreateFromAxisAngle(axis, degrees * Mathf.Deg2Rad);

        public static Quaternion Inverse(Quaternion q) => new Quaternion(Numerics.Quaternion.Inverse(q.ToNumerics()));

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            var z = Numerics.Vector3.Normalize(forward.ToNumerics());
            var x = Numerics.Vector3.Normalize(Numerics.Vector3.Cross(upwards.ToNumerics(), z));
            var y = Numerics.Vector3.Cross(z, x);
            var matrix = new Numerics.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1);
            return new Quaternion(Numerics.Quaternion.Normalize(Numerics.Quaternion.CreateFromRotationMatrix(matrix)));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.ToNumerics() * b.ToNumerics());

        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(Numerics.Vector3.Transform(v.ToNumerics(), q.ToNumerics()));
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;

        public static int Max(int a, int b) => Math.Max(a, b);
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
        public static float InverseLerp(float a, float b, float value) => a != b ? Clamp01((value - a) / (b - a)) : 0f;
    }
}
