// Stand-in for Unity's audio: AudioSource and AudioListener (no sound; the global volume and play state are kept).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioListener : Behaviour
    {
        static AudioListener() => EngineHost.WorldReset += () => { volume = 1f; pause = false; };
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
