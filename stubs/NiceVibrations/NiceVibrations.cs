// Stands in for Nice Vibrations (MoreMountains.NiceVibrations): a device that records the haptics asked of it.
using System.Collections.Generic;

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { Selection, Success, Warning, Failure, LightImpact, MediumImpact, HeavyImpact, RigidImpact, SoftImpact, None }

    public static class MMVibrationManager
    {
        public static readonly List<HapticTypes> Played = new List<HapticTypes>();

        static MMVibrationManager()
        {
            UnityStandIn.Host.Resetting += () => Played.Clear();
        }

        public static void Haptic(HapticTypes type)
        {
            Played.Add(type);
        }
    }
}
