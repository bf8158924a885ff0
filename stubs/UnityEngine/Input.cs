// Stand-in for UnityEngine.Input (Unity engine): the host's tap (one touch and mouse button 0 for one frame) and keys.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        public static int touchCount { get { return Player.touching ? 1 : 0; } }
        public static Touch GetTouch(int index) { return new Touch { position = Player.touchPos, phase = TouchPhase.Began }; }
        public static Vector3 mousePosition { get { return new Vector3(Player.touchPos.x, Player.touchPos.y, 0f); } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Player.touching; }
        public static bool GetMouseButton(int button) { return GetMouseButtonDown(button); }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetKey(KeyCode key) { return Player.keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return GetKey(key); }
        public static bool GetKeyUp(KeyCode key) { return false; }
    }
}
