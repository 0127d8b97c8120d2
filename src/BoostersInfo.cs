/*
 * Static state shared across scenes: the booster last picked, whether its use was reported and the
 * last scene index. ClearInfo resets the first two.
 */
using UnityEngine;

public static class BoostersInfo
{
    public static int LastSceneIndex;
    public static bool BoosterUsageWasSend;

    public enum BoosterType
    {
        /// <summary>
        /// Values start at 1, so the default value 0 is not a named member.
        /// </summary>
        none = 1,
        chipBall,
        restart,
        speedBoost,
        stopBall,
        used
    }
    public static BoosterType LastSelectedBooster;

    public static void ClearInfo()
    {
        BoosterUsageWasSend = false;
        LastSelectedBooster = BoosterType.none;
    }

    public static string GetBoosterName(BoosterType booster)
    {
        switch (booster)
        {
            case BoosterType.chipBall:
                return "Chip Ball";
            case BoosterType.restart:
                return "Restart";
            case BoosterType.speedBoost:
                return "Speed Boost";
            case BoosterType.stopBall:
                return "Stop Ball";
        }
        // none, used and any unnamed value all give an empty name.
        return string.Empty;
    }
}
