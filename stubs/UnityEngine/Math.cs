// Stand-in of Unity's vector and rotation math: not Unity, only what the scripts call.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

        /// <summary>Degrees about z, then x, then y, in Unity's order.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            static Quaternion About(float degrees, float ax, float ay, float az)
            {
                float half = degrees * MathF.PI / 360, s = MathF.Sin(half);
                return new(ax * s, ay * s, az * s, MathF.Cos(half));
            }
            return About(y, 0, 1, 0) * About(x, 1, 0, 0) * About(z, 0, 0, 1);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new(p.x, p.y, p.z);
        }

        public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);

        static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

        static Quaternion Mix(Quaternion a, float wa, Quaternion b, float wb) =>
            new(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);

        /// <summary>Straight blend along the shorter way, normalized; t is clamped to 0..1.</summary>
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            var q = Mix(a, 1 - t, b, Dot(a, b) < 0 ? -t : t);
            return Mix(q, 1 / MathF.Sqrt(Dot(q, q)), q, 0);
        }

        /// <summary>Blend at an even angular rate along the shorter way; t is clamped to 0..1.</summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float d = Dot(a, b), sign = d < 0 ? -1 : 1;
            if (d * sign > 0.9995f) return Lerp(a, b, t);
            float angle = MathF.Acos(d * sign), s = MathF.Sin(angle);
            return Mix(a, MathF.Sin((1 - t) * angle) / s, b, sign * MathF.Sin(t * angle) / s);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI;

        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public static class Random
    {
        /// <summary>
        /// Unseeded, and with no InitState, so a run's draws cannot be fixed the way Unity's
        /// Random.InitState allows.
        /// </summary>
        static readonly System.Random source = new();

        /// <summary>An int in [min, max).</summary>
        public static int Range(int min, int max) => source.Next(min, max);
    }
}
