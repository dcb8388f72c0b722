/*
 * Coroutine wrapper that fires one haptic on its first step and then ends.
 */
using System.Collections;
using MoreMountains.NiceVibrations;

namespace FastBoguinoJools
{
    public static class Vibrations
    {
        public static IEnumerator PlayVibrationPresetCoroutine(HapticTypes type)
        {
            MMVibrationManager.Haptic(type);
            yield break;
        }
    }
}
