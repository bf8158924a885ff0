// Stand-in for UnityEngine.GUI, GUILayout and GUILayoutOption (Unity engine IMGUI): records what OnGUI draws and answers the host's presses and typing.
namespace UnityEngine
{
    public sealed class GUILayoutOption { }

    public static class GUI
    {
        public static Color backgroundColor { get; set; }
        public static void Box(Rect position, string text) { if (text != "") Player.gui.Add("gui box: " + text); }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void Label(string text, params GUILayoutOption[] options) { Player.gui.Add("gui label: " + text); }

        /// <summary>True once, in the frame after the host pressed this text (Player.PressGUI).</summary>
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            Player.gui.Add("gui button: " + text);
            if (Player.guiPress != text) return false;
            Player.guiPress = null;
            return true;
        }

        /// <summary>Fields are numbered in drawing order each frame; returns what the host typed into this one (Player.TypeGUI).</summary>
        public static string TextField(string text, int maxLength)
        {
            int index = Player.guiField++;
            if (Player.typed.Remove(index, out var typed)) text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
            Player.gui.Add("gui field " + index + ": " + text);
            return text;
        }
    }
}
