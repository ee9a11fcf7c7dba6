// The Unity engine's stand-in: the vectors, colours and maths that src/Assets calls.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float sqrMagnitude => x * x + y * y;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float sqrMagnitude => x * x + y * y + z * z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    }

    // Rotations are not modelled: src/Assets only hands the identity on to Instantiate.
    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public Color(float r, float g, float b) : this(r, g, b, 1)
        {
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;

        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Log(float f) => MathF.Log(f);
        public static float Sin(float f) => MathF.Sin(f);

        // Gradient noise: a fixed shuffle of 0..255 picks one of four diagonal gradients at each lattice corner.
        private static readonly int[] permutation = shuffled();

        private static int[] shuffled()
        {
            int[] p = Enumerable.Range(0, 256).ToArray();
            new Random(0).Shuffle(p);
            return p;
        }

        private static float gradient(int xi, int yi, float dx, float dy)
        {
            int hash = permutation[(permutation[xi & 255] + yi) & 255];
            return ((hash & 1) == 0 ? dx : -dx) + ((hash & 2) == 0 ? dy : -dy);
        }

        private static float fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);

        private static float lerp(float a, float b, float t) => a + (b - a) * t;

        public static float PerlinNoise(float x, float y)
        {
            int xi = (int)MathF.Floor(x), yi = (int)MathF.Floor(y);
            float dx = x - xi, dy = y - yi;
            float u = fade(dx), v = fade(dy);
            float bottom = lerp(gradient(xi, yi, dx, dy), gradient(xi + 1, yi, dx - 1, dy), u);
            float top = lerp(gradient(xi, yi + 1, dx, dy - 1), gradient(xi + 1, yi + 1, dx - 1, dy - 1), u);
            // Clamps the result into 0..1, unlike Unity, whose PerlinNoise can return values
            // slightly below 0 or above 1.
            return Clamp01((lerp(bottom, top, v) + 1) / 2);
        }
    }
}
