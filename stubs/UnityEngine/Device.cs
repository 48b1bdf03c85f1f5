// Stand-in for Unity's device settings: Handheld (vibrations counted), SystemInfo, QualitySettings.
namespace UnityEngine
{
    public static class Handheld
    {
        public static int VibrateCount;
        public static void Vibrate() => VibrateCount++;
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects => true;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }
}
