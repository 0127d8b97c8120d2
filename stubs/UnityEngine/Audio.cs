// Stand-in for Unity's audio: AudioSource and AudioListener (no sound; the global volume is kept).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public void Play() { }
    }

    public class AudioListener : Behaviour
    {
        static AudioListener() => EngineHost.WorldReset += () => volume = 1f;
        public static float volume { get; set; } = 1f;
    }
}
