// Stand-in for UnityEngine.Animator (Unity engine): no controller, so no transitions; Play sets a layer's state,
// whose normalizedTime grows 1 per second of Time.time. Triggers and speed are stored.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        readonly Dictionary<int, (string name, float start)> states = new Dictionary<int, (string, float)>();
        readonly HashSet<string> triggers = new HashSet<string>();
        public void Play(string stateName, int layer = 0) { states[layer] = (stateName, Time.time); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return states.TryGetValue(layerIndex, out var s) ? new AnimatorStateInfo { name = s.name, normalizedTime = Time.time - s.start } : new AnimatorStateInfo();
        }
        public void SetTrigger(string name) { triggers.Add(name); }
    }
}
