/*
 * Lerps from a to b, clamping t only on request, so Lerp2(0, 10, 2, false) gives 20.
 */
using UnityEngine;

public static class MathfLibrary
{
    public static float Lerp2(float a, float b, float t, bool clamp)
    {
        if (clamp)
            t = Mathf.Clamp(t, 0f, 1f);
        return a + (b - a) * t;
    }
}
