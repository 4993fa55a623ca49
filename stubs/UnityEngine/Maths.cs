// Stand-in for the Unity engine: vectors, rotations and the maths helpers the game uses,
// with Unity's meanings (left-handed axes, Euler angles in degrees applied z, then x, then y).
using System;
using NV = System.Numerics.Vector3;
using NQ = System.Numerics.Quaternion;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        // Equal within Unity's tolerance.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta || m == 0f ? target : current + d / m * maxDistanceDelta;
        }

        internal NV Raw => new NV(x, y, z);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        Quaternion(NQ q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        NQ Raw => new NQ(x, y, z, w);

        public static Quaternion identity => new Quaternion(NQ.Identity);

        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(NQ.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public static Quaternion Inverse(Quaternion q) => new Quaternion(NQ.Inverse(q.Raw));

        public static Quaternion LookRotation(Vector3 forward) =>
            Euler(Mathf.Atan2(-forward.y, (float)Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) * Mathf.Rad2Deg,
                  Mathf.Atan2(forward.x, forward.z) * Mathf.Rad2Deg, 0f);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.Raw * b.Raw);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            NV r = NV.Transform(v.Raw, q.Raw);
            return new Vector3(r.X, r.Y, r.Z);
        }

        // Angles in 0..360, read back in the order Euler applies them.
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
                float pitch = (float)Math.Asin(Math.Clamp(-f.y, -1f, 1f));
                bool locked = Math.Abs(f.y) > 0.9999f;
                float yaw = locked ? Mathf.Atan2(-r.z, r.x) : Mathf.Atan2(f.x, f.z);
                float roll = locked ? 0f : Mathf.Atan2(r.y, u.y);
                return new Vector3(Wrap(pitch), Wrap(yaw), Wrap(roll));
            }
        }

        static float Wrap(float radians)
        {
            // The degrees are rounded to four decimal places, which Unity does not do.
            float d = (float)Math.Round(radians * Mathf.Rad2Deg, 4) % 360f;
            return d < 0 ? d + 360f : d + 0f;
        }

        public override string ToString() => eulerAngles.ToString();
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() => $"({x:0.##}, {y:0.##}, {width:0.##}, {height:0.##})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public const float Rad2Deg = (float)(180 / Math.PI);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static float Round(float f) => (float)Math.Round(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float DeltaAngle(float current, float target)
        {
            // A difference of exactly -180 stays -180 here, while Unity gives 180: DeltaAngle(180,
            // 0) is 0 - 180 = -180, and -180 % 360 is -180, which neither branch changes.
            float d = (target - current) % 360f;
            return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
        }
        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        // The upper bound is left out.
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
        // Both bounds are included.
        public static float Range(float min, float max) => min + (max - min) * random.Next(0, 1000001) / 1000000f;
    }
}
