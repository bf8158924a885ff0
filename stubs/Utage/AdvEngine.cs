// Stand-in for Utage's AdvEngine and SoundManager (novel-game engine): there is no scenario data, so a scenario just plays for one second.
using UnityEngine;

namespace Utage
{
    public class AdvEngine : MonoBehaviour
    {
        float startTime = -1f;

        public string CurrentScenarioLabel { get; private set; }

        public void JumpScenario(string label)
        {
            Debug.Log("Utage scenario: " + label);
            CurrentScenarioLabel = label;
            startTime = Time.time;
        }

        public bool IsEndScenario { get { return Time.time >= startTime + 1f; } }
    }

    public class SoundManager : MonoBehaviour
    {
        public float MasterVolume { get; set; } = 1f;

        // The scene's one, or a new one.
        public static SoundManager GetInstance()
        {
            SoundManager s = FindObjectOfType<SoundManager>();
            return s != null ? s : new GameObject("Utage SoundManager").AddComponent<SoundManager>();
        }
    }
}
