// Stand-in for UnityEngine.Time (Unity engine): simulated time, 1/60 s per frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return 1f / 60f; } }
        public static float time { get { return Player.frame / 60f; } }
        public static float realtimeSinceStartup { get { return time; } }
    }
}
