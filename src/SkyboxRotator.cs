/*
 * Spins the current skybox while rotation is toggled on.
 */
using UnityEngine;

public class SkyboxRotator : MonoBehaviour
{
    public float RotationPerSecond;

    private bool _rotate;

    // Update is called once per frame
    protected void Update()
    {
        if (_rotate)
        {
            // The angle comes from total elapsed time rather than accumulating, so resuming jumps.
            // For example, at 10 s with 2 per second it is 20.
            RenderSettings.skybox.SetFloat("_Rotation", Time.time * RotationPerSecond);
        }
    }

    public void ToggleSkyboxRotation()
    {
        _rotate = !_rotate;
    }
}
