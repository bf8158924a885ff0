// Stand-in for UnityEngine.AudioSource (Unity engine): plays a clip for its length in simulated time (a looped one until stopped).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1f;
        bool playing, paused;
        float start, pausedAt;
        public bool isPlaying { get { return playing && clip != null && (loop || Time.time - start < clip.length); } }
        /// <summary>Starts the clip from the beginning, or resumes it after Pause.</summary>
        public void Play() { start = Time.time - (paused ? pausedAt : 0); paused = false; playing = true; }
        public void Pause() { if (isPlaying) { pausedAt = Time.time - start; paused = true; } playing = false; }
        public void Stop() { playing = paused = false; }
    }
}
