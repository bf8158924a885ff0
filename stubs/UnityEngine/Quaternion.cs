// Stand-in for UnityEngine.Quaternion (Unity engine): a rotation value, kept as the Euler angles it was made from (stored, not applied to positions).
namespace UnityEngine
{
    public struct Quaternion
    {
        Vector3 euler;
        public static Quaternion Euler(Vector3 euler) { return new Quaternion { euler = euler }; }
    }
}
