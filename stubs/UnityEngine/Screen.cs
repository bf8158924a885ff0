// Stand-in for UnityEngine.Screen (Unity engine): a 640x1136 screen at 320 dpi.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 640; } }
        public static int height { get { return 1136; } }
        public static float dpi { get { return 320f; } }
    }
}
