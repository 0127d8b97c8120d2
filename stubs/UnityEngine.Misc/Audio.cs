// Stand-in for Unity's audio: AudioSource and AudioListener (no sound; the global volume and play state are kept).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class AudioListener : Behaviour
    {
        static AudioListener() => EngineHost.WorldReset += () => { volume = 1f; pause = false; };
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
