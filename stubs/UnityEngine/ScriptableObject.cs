// Stand-in for UnityEngine.ScriptableObject (Unity engine): the base of data assets.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)New(typeof(T)); }
    }
}
