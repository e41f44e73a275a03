// Stand-in for Unity's AudioSource: nothing is heard; it keeps the state the game sets (clip, loop, volume)
// and prints what starts and stops playing and each change of volume. Clips are placeholders (see Views).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        float volumeValue = 1;
        bool playing;

        public AudioClip clip;
        public bool loop;
        public float volume
        {
            get => volumeValue;
            set
            {
                value = Mathf.Clamp01(value);
                if (value != volumeValue) Host.Log($"[Audio] {name}{(clip != null ? " (" + clip.name + ")" : "")}: volume {value}");
                volumeValue = value;
            }
        }

        public void Play()
        {
            playing = true;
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
