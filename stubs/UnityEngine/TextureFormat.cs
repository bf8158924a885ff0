// Stand-in for UnityEngine.TextureFormat (Unity engine): pixel formats.
namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
}
