// Stand-in for UnityEngine.FontStyle (Unity engine): text styles.
namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
}
