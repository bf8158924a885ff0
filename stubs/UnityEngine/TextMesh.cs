// Stand-in for UnityEngine.TextMesh (Unity engine): world-space text, only its string is kept.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text;
    }
}
