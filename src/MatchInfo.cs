/// <summary>
/// Holds the last mode started in a shared static, with a shortcut telling whether that mode was
/// single player.
/// </summary>
public static class MatchInfo
{
    public enum ModeType
    {
        SinglePlayer,
        HoleInOne,
        ThreeStars,
        Obstacles
    }

    public static ModeType LastModeType;

    public static bool ItIsSingleplayer { get { return LastModeType == ModeType.SinglePlayer; } }
   
}
