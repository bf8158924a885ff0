// Stand-in for UnityEngine.LayerMask (Unity engine): layer names to numbers.
namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "NGUI" };
        public static int NameToLayer(string layerName) { return layerName == "" ? -1 : System.Array.IndexOf(names, layerName); }
    }
}
