/*
 * Rope component that also runs in edit mode and requires a MeshFilter and MeshRenderer on its
 * GameObject. It keeps ordered spline points, the BezierCurve and DraggableSphere objects created
 * between them, and Inspector switches for mesh generation, FABRIK solving and physics.
 */
using System.Collections.Generic;
using UnityEngine;

namespace JalreTro
{
	[ExecuteAlways]
	[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
	public class RopeParent : MonoBehaviour
	{
		public DisplayCategory displayCategory;
		public GameObject controlSphereParent;
		public GameObject bezierCurveParent;
		public List<Transform> splinePoints;
		public bool rigid = true;
		public bool FABRIK;
		public bool physics;
		public int numSegments = 10;
		public int numVerticesPerSegment = 10;
		public float radius;
		public float smoothness;
		public bool generateMesh = true;
		public bool updateMesh = true;
		public bool calculatePositions = true;
		public Material material;
		public bool freezePosition;
		public bool freezeRotation;
		public Vector3 pointGravity;
		public float airDensity = 1.22f;
		public float dampening = 1;
		public bool sceneDistances = true;
		public float distanceBetweenPoints;
		public bool restrict;
		public float rigidFactor = 1;
		public float textureTilingX = 1;
		public float textureTilingY = 2;
		public int FABRIK_maxIterations = 20;
		public float FABRIK_minAcceptableDistance = 0.01f;
		public float FABRIK_lengthBetweenNeigbours;
		public List<BezierCurve> bezierCurves = new List<BezierCurve>();
		public List<DraggableSphere> controlSpheres = new List<DraggableSphere>();
		public List<GameObject> slask = new List<GameObject>();
		public List<SplinePointConstraint> splinePointConstraints = new List<SplinePointConstraint>();
		public Transform lastPoint;
		/// <summary>
		/// Reads and writes the first spline point directly, so splinePoints must be assigned and
		/// hold at least one non-null Transform; an empty list throws on indexing, and a null list
		/// or null first entry throws a null reference.
		/// </summary>
		public Vector3 headPosition
		{
			get { return splinePoints[0].position; }
			set { splinePoints[0].position = value; }
		}
		public void AddSplinePoint()
		{
		}
		/// <summary>
		/// Takes the same four Transforms as BezierCurve's fields, in the same order: start, end,
		/// start tangent, end tangent.
		/// </summary>
		public BezierCurve CreateNewBeizerCurve(Transform startPoint, Transform endPoint, Transform startTangent, Transform endTangent) { return null; }
		public void RemoveAllPoints()
		{
		}
		public void RemoveLastPoint()
		{
		}
		private void CreateControlSphere(Transform parent, GameObject controlSphere, BezierCurve bezierCurve, bool start)
		{
		}
		public GameObject ShowPosition(Vector3 position) { return null; }
		private void Update()
		{
		}
		private void FABRIK_CalculatePositions()
		{
		}
		private void FABRIK_UpdatePositions()
		{
		}
		private Vector3 CalculateNewPos(Vector3 parentTarget, Vector3 me, float distance) { return default; }
    }
}
