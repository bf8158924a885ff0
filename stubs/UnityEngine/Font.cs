// Stand-in for UnityEngine.Font (Unity engine): placeholder font known by name.
namespace UnityEngine
{
    public class Font : Object { }
}
