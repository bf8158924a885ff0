// Stand-in for UnityEngine.UIVertex (Unity engine): one vertex of UI geometry.
namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
    }
}
