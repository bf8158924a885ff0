// Stand-in for UnityEngine.MonoBehaviour (Unity engine): the base of scripts, with coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once up to its first yield; it goes on in later frames (see Player.Frame).</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCo(this, routine); }
        public void StopCoroutine(IEnumerator routine) { Player.StopCo(this, c => c.it == routine); }
        public static void print(object message) { Debug.Log(message); }
    }
}
