// Stand-in for Unity's AudioSource: nothing is heard; it keeps the state the game sets (clip, loop, volume,
// playing) and prints what starts and stops playing. A clip (a placeholder, see Views) lasts clip.length seconds.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        float volumeValue = 1, startedAt;
        bool playing;

        public AudioClip clip;
        public bool loop;
        public float volume
        {
            get => volumeValue;
            set
            {
                value = Mathf.Clamp01(value);
                if (value != volumeValue) Host.Log($"[Audio] {name}: volume {value}");
                volumeValue = value;
            }
        }
        /// <summary>A looping clip plays until stopped, any other until its length has passed.</summary>
        public bool isPlaying => playing && clip != null && (loop || Time.time < startedAt + clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
            Host.Log($"[Audio] {name}: play {clip?.name ?? "(no clip)"}{(loop ? " (loop)" : "")}, volume {volume}");
        }

        public void PlayOneShot(AudioClip oneShot) => PlayOneShot(oneShot, 1);
        public void PlayOneShot(AudioClip oneShot, float volumeScale) =>
            Host.Log($"[Audio] {name}: play once {oneShot?.name ?? "(no clip)"}, volume {volume * volumeScale}");

        public void Stop()
        {
            if (playing) Host.Log($"[Audio] {name}: stop {clip?.name}");
            playing = false;
        }
    }
}
