// Stand-in for UnityEngine.Animator (Unity engine): no controller, so no transitions; Play sets a layer's state,
// whose normalizedTime grows 1 per second of Time.time. Triggers and speed are stored.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        Dictionary<int, KeyValuePair<string, float>> states;
        internal HashSet<string> triggers;
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (states == null) states = new Dictionary<int, KeyValuePair<string, float>>();
            float t = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime;
            states[layer < 0 ? 0 : layer] = new KeyValuePair<string, float>(stateName, Time.time - t);
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            KeyValuePair<string, float> s;
            if (states == null || !states.TryGetValue(layerIndex, out s)) return new AnimatorStateInfo();
            return new AnimatorStateInfo { name = s.Key, normalizedTime = Time.time - s.Value };
        }
        public void SetTrigger(string name) { (triggers ?? (triggers = new HashSet<string>())).Add(name); }
    }
}
