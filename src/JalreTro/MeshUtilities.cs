/*
 * Static helpers with no shared state that work on a list of BezierCurve components: sampling one
 * parameter t, sampling numSegments times, building a ring of points about a center and tangent,
 * and producing a tube Mesh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JalreTro
{
    public class MeshUtilities
    {
        public static Mesh CreateTubeMesh(List<BezierCurve> bezierCurves, Vector3 parentPosition, int numSegments, int numVerticesPerSegment, float startRadius) { return default; }
        public static Vector3[] GetPointsInCircle(Vector3 center, Vector3 tangent, float radius, int numVerticesPerSegment) { return default; }
        public static Tuple<Vector3, Vector3>[] GetPointsOnCurve(List<BezierCurve> bezierCurves, int numSegments) { return default; }
        public static Tuple<Vector3, Vector3> GetPointOnCurve(List<BezierCurve> bezierCurves, float t) { return default; }
    }
}
