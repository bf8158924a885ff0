// Stand-in for UnityEngine.Coroutine and the yield instructions (Unity engine): YieldInstruction, WaitForSeconds, WaitForEndOfFrame.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A running routine; yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator it;
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
    }
}
