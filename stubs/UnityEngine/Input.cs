// Stand-in for UnityEngine.Input (Unity engine): the host's tap (one touch and mouse button 0 for one frame) and keys.
namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        public static int touchCount { get { return Player.touching ? 1 : 0; } }
        public static Touch GetTouch(int index) { return new Touch { position = Player.touchPos }; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Player.touching; }
        public static bool GetKey(KeyCode key) { return Player.keys.Contains(key); }
    }
}
