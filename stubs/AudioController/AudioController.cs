// Stand-in for the AudioController sound asset (global namespace): nothing is heard on the host, so Play does nothing.
public static class AudioController
{
    public static void Play(string audioID) { }
}
