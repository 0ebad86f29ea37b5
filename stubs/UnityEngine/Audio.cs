// Stand-in for the Unity engine: audio clips and sources as data holders (nothing is heard).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        // Seconds; 0 for a blank placeholder, which plays until it is stopped.
        public float length;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public float maxDistance = 500f;
        private bool playing;
        private float startedAt;

        public bool isPlaying
        {
            get { return playing && (loop || clip == null || clip.length <= 0f || Time.time - startedAt < clip.length); }
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
