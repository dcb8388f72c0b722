/*
 * Plays the requested haptic type through the NiceVibrations MMVibrationManager.
 */
using MoreMountains.NiceVibrations;
using UnityEngine;

public class TriggerHaptic : MonoBehaviour
{
	public void triggerHaptic(HapticTypes type)
	{
		MMVibrationManager.Haptic(type);
	}
}
