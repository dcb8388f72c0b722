/*
 * Curve component described by four scene Transforms, two endpoints and two tangent handles, and
 * queried by a parameter t for points, tangents, normals and length.
 */
using UnityEngine;

namespace JalreTro
{
    public class BezierCurve : MonoBehaviour
    {
        public Transform startPoint;
        public Transform endPoint;
        public Transform startTangent;
        public Transform endTangent;
        public Vector3 GetPoint(float t) { return default; }
        public Vector3 GetTangent(float t) { return default; }
        public Vector3 GetNormal(float t) { return default; }
        /// <summary>
        /// numSamples is 5 when the caller passes none.
        /// </summary>
        public float GetApproximationOfLength(int numSamples = 5) { return default; }
    }
}
