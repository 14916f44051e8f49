// A plain stand-in for the Unity engine, which is not rebuilt here: vectors, rotations, colours
// and the number helpers, with only the members that the scripts and the start call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0.0f, 0.0f); } }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0.0f, 0.0f, 0.0f); } }

        public static Vector3 one { get { return new Vector3(1.0f, 1.0f, 1.0f); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        /// <summary>
        /// The point the fraction t of the way from a to b, with t held to 0..1.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp(t, 0.0f, 1.0f);
        }

        /// <summary>
        /// Moves current toward target as a critically damped spring that settles in about
        /// smoothTime, solved exactly over this frame's Time.deltaTime.
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            float omega = 2.0f / smoothTime;
            float decay = (float)Math.Exp(-omega * Time.deltaTime);
            Vector3 offset = current - target;
            Vector3 push = (currentVelocity + offset * omega) * Time.deltaTime;
            currentVelocity = (currentVelocity - push * omega) * decay;
            return target + (offset + push) * decay;
        }
    }

    /// <summary>
    /// A rotation that keeps the angles, in degrees, that it was made from.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { eulerAngles = euler };
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b) : this(r, g, b, 1.0f)
        {
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black { get { return new Color(0.0f, 0.0f, 0.0f); } }

        /// <summary>
        /// The colour the fraction t of the way from a to b, with t held to 0..1.
        /// </summary>
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp(t, 0.0f, 1.0f);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public static class Mathf
    {
        public static float Ceil(float f)
        {
            return (float)Math.Ceiling(f);
        }

        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }

        public static float Clamp(float value, float min, float max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        /// <summary>
        /// Where value lies from a (0) to b (1), held to 0..1.
        /// </summary>
        public static float InverseLerp(float a, float b, float value)
        {
            return a == b ? 0.0f : Clamp((value - a) / (b - a), 0.0f, 1.0f);
        }
    }

    public static class Random
    {
        private static readonly System.Random _generator = new System.Random();

        /// <summary>
        /// A whole number from minInclusive up to, but not including, maxExclusive.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return _generator.Next(minInclusive, maxExclusive);
        }
    }
}
