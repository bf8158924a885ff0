// Stand-in for UnityEngine.TextureFormat (Unity engine): pixel formats.
namespace UnityEngine
{
    public enum TextureFormat { RGB24, RGBA32 }
}
