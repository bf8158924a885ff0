// Stand-in for UnityEngine.Resources (Unity engine): loads Resources/<path>.json beside the assembly (see ResourcesLoader).
namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The prefab (a GameObject not in the scene) or asset at that path, or null if there is none.</summary>
        public static Object Load(string path) { return ResourcesLoader.Load(path); }
        public static void UnloadUnusedAssets() { }
    }
}
