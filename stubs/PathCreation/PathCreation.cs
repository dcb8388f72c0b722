// Stands in for the Path Creator asset (PathCreation): a bezier path's points make a polyline vertex path in world space.
using System.Collections.Generic;
using UnityEngine;

namespace PathCreation
{
    public enum EndOfPathInstruction { Loop, Reverse, Stop }

    public class PathCreator : MonoBehaviour
    {
        public BezierPath bezierPath { get; set; }

        public VertexPath path
        {
            // Joins the stored points with straight lines, whereas Path Creator samples the bezier
            // curves between anchors.
            get
            {
                Vector3[] pts = new Vector3[bezierPath.NumPoints + (bezierPath.IsClosed ? 1 : 0)];
                for (int i = 0; i < pts.Length; i++)
                {
                    pts[i] = transform.TransformPoint(bezierPath.GetPoint(i % bezierPath.NumPoints));
                }
                return new VertexPath(pts);
            }
        }
    }

    public class BezierPath
    {
        readonly List<Vector3> points;

        /// <summary>
        /// Every given point is a point on the path here, while Path Creator's BezierPath also adds
        /// control points between them.
        /// </summary>
        public BezierPath(IEnumerable<Vector3> points, bool isClosed = false)
        {
            this.points = new List<Vector3>(points);
            IsClosed = isClosed;
        }

        public bool IsClosed { get; }
        public int NumPoints => points.Count;
        /// <summary>
        /// Ignores the value, while in Path Creator it reshapes the automatic control points.
        /// </summary>
        public float AutoControlLength { set { } }

        public Vector3 GetPoint(int i)
        {
            return points[i];
        }

        public void SetPoint(int i, Vector3 pointPosition, bool suppressPathModifiedEvent = false)
        {
            points[i] = pointPosition;
        }
    }

    public class VertexPath
    {
        readonly Vector3[] points;
        readonly float[] cumulative;

        internal VertexPath(Vector3[] points)
        {
            this.points = points;
            cumulative = new float[points.Length];
            for (int i = 1; i < points.Length; i++)
            {
                cumulative[i] = cumulative[i - 1] + Vector3.Distance(points[i - 1], points[i]);
            }
        }

        public float length => cumulative[cumulative.Length - 1];

        public Vector3 GetPoint(int index)
        {
            return points[index];
        }

        public Vector3 GetPointAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            int i = Segment(dst, endOfPathInstruction, out float t);
            return points[i] + (points[i + 1] - points[i]) * t;
        }

        public Vector3 GetDirectionAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            int i = Segment(dst, endOfPathInstruction, out float t);
            return points[i + 1] - points[i];
        }

        public Quaternion GetRotationAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            // Uses world up rather than the path's normals as Path Creator does.
            return Quaternion.LookRotation(GetDirectionAtDistance(dst, endOfPathInstruction));
        }

        int Segment(float dst, EndOfPathInstruction e, out float t)
        {
            float len = length;
            if (e == EndOfPathInstruction.Loop)
            {
                dst = ((dst % len) + len) % len;
            }
            else if (e == EndOfPathInstruction.Reverse)
            {
                dst = ((dst % (2f * len)) + 2f * len) % (2f * len);
                dst = dst > len ? 2f * len - dst : dst;
            }
            dst = Mathf.Clamp(dst, 0f, len);
            int i = 0;
            while (i < points.Length - 2 && dst >= cumulative[i + 1])
            {
                i++;
            }
            float seg = cumulative[i + 1] - cumulative[i];
            t = seg > 0f ? (dst - cumulative[i]) / seg : 0f;
            return i;
        }
    }
}
