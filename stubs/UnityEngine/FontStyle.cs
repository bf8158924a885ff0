// Stand-in for UnityEngine.FontStyle (Unity engine): text styles (src only uses Normal).
namespace UnityEngine
{
    public enum FontStyle { Normal }
}
