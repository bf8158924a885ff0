// Stand-in for UnityEngine.Random (Unity engine): random numbers backed by System.Random.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        /// <summary>max excluded; returns min when max <= min.</summary>
        public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
        /// <summary>Both ends included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * (rng.Next(0x1000001) / (float)0x1000000); }
    }
}
