// Stand-in for UnityEngine.ParticleSystem (Unity engine): draws nothing; src only reaches its renderer.
namespace UnityEngine
{
    public class ParticleSystem : Component { }
}
