// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine): current state of an Animator layer.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) { return this.name != null && this.name == name; }
    }
}
