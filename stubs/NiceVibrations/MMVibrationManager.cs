// Stand-in for NiceVibrations (MoreMountains.NiceVibrations): there is no device to vibrate, so haptics do nothing.
namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { LightImpact }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type) { }
    }
}
