// Stand-in for the Unity engine's maths: vectors, rectangles, colours, bounds, Mathf and Random.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return Vector3.Lerp(a, b, t); }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public static class Mathf
    {
        public const float Epsilon = float.Epsilon;

        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// The int form leaves out max; the float form takes it in.
        /// </summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }
}
