// Stand-in for UnityEngine.AudioClip (Unity engine): silent placeholder clip of 1 second, known by name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get { return 1f; } }
    }
}
