// Stand-in for UnityEngine.Mathf (Unity engine): float maths helpers.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static float Abs(float v) { return Math.Abs(v); }
        public static float Ceil(float v) { return (float)Math.Ceiling(v); }
        public static int CeilToInt(float v) { return (int)Math.Ceiling(v); }
        public static float Floor(float v) { return (float)Math.Floor(v); }
        public static int FloorToInt(float v) { return (int)Math.Floor(v); }
        public static float Round(float v) { return (float)Math.Round(v); }
        public static int RoundToInt(float v) { return (int)Math.Round(v); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }
}
