// Stand-in for UnityEngine.Bounds (Unity engine): the size of an axis-aligned box.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 size;
    }
}
