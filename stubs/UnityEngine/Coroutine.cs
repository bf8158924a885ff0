// Stand-in for UnityEngine.Coroutine and the yield instructions WaitForSeconds and WaitForEndOfFrame (Unity engine).
using System.Collections;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    /// <summary>A running routine; yielding it waits until it ends.</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator it;
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
    }
}
