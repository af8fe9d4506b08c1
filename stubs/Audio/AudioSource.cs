// Stand-in for AudioSource: plays nothing, logs each play to AudioDevice.Played and keeps isPlaying.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        /// <summary>
        /// Stored only: unlike Unity, pitch never changes how long isPlaying stays true, and volume
        /// changes nothing.
        /// </summary>
        public float pitch = 1f;

        private bool playing;
        private float elapsed;
        private int playFrame;

        // A non-looping clip stops after its length in unscaled time.
        public bool isPlaying => playing;

        public void Play()
        {
            if (clip == null || !CanPlay())
            {
                return;
            }
            playing = true;
            elapsed = 0f;
            playFrame = Time.frameCount;
            AudioDevice.Played.Add(clip.name);
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot == null || !CanPlay())
            {
                return;
            }
            AudioDevice.Played.Add(oneShot.name);
        }

        private bool CanPlay()
        {
            return enabled && gameObject.activeInHierarchy;
        }

        private void Update()
        {
            if (!playing || loop || playFrame == Time.frameCount)
            {
                return;
            }
            elapsed += Time.unscaledDeltaTime;
            if (clip == null || elapsed >= clip.length)
            {
                playing = false;
            }
        }

        private void OnDisable()
        {
            playing = false;
        }
    }
}
