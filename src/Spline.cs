/*
 * Evaluates a Catmull-Rom spline through a list of waypoints at a normalised parameter t.
 * GetSplinePosition scales t by the waypoint count to pick a segment and the fraction within it.
 * It then gathers the four surrounding control points, wrapping or clamping their indices.
 * EvaluateSpline blends these points with the cubic polynomial.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Spline
{
    public static Vector3 GetSplinePosition(List<Transform> waypoints, float t, bool loop)
    {
        int size = waypoints.Count;

        // With 4 waypoints and t = 0.6, distance is 2.4, so the curve runs from waypoint 2 toward
        // 3 at fraction 0.4.
        float distance = size * t;
        int i = (int)distance;

        distance -= i;

        Vector3 P0 = waypoints[KeepInRange(i - 1, 0, size - 1, loop)].position;
        Vector3 P1 = waypoints[KeepInRange(i + 0, 0, size - 1, loop)].position;
        Vector3 P2 = waypoints[KeepInRange(i + 1, 0, size - 1, loop)].position;
        Vector3 P3 = waypoints[KeepInRange(i + 2, 0, size - 1, loop)].position;

        return EvaluateSpline(P0, P1, P2, P3, distance);

        int KeepInRange(int value, int min, int max, bool wrap)
        {
            if (wrap)
            {
                int range = max - min + 1;
                // The double modulo keeps negative indices in range, so with 4 points -1 wraps to
                // 3 and 5 to 1. Without wrapping, the ends are clamped and the first or last point
                // repeats.
                return ((value - min) % range + range) % range + min;
            }

            return Mathf.Clamp(value, min, max);
        }
    }

    private static Vector3 EvaluateSpline(Vector3 P0, Vector3 P1, Vector3 P2, Vector3 P3, float t)
    {
        Vector3 pos;
        float t2 = t * t;
        float t3 = t * t * t;

        // At t = 0 this gives P1 and at t = 1 it gives P2, so the curve passes through each
        // waypoint.
        pos.x = 0.5f * ((2.0f * P1.x) + (-P0.x + P2.x) * t + (2.0f * P0.x - 5.0f * P1.x + 4 * P2.x - P3.x) * t2 + (-P0.x + 3.0f * P1.x - 3.0f * P2.x + P3.x) * t3);
        pos.y = 0.5f * ((2.0f * P1.y) + (-P0.y + P2.y) * t + (2.0f * P0.y - 5.0f * P1.y + 4 * P2.y - P3.y) * t2 + (-P0.y + 3.0f * P1.y - 3.0f * P2.y + P3.y) * t3);
        pos.z = 0.5f * ((2.0f * P1.z) + (-P0.z + P2.z) * t + (2.0f * P0.z - 5.0f * P1.z + 4 * P2.z - P3.z) * t2 + (-P0.z + 3.0f * P1.z - 3.0f * P2.z + P3.z) * t3);

        return pos;
    }
}
