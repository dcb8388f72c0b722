/*
 * Requires a Rigidbody on the same GameObject, which Unity adds automatically, and holds a
 * momentum vector and keepPercentage value.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace JalreTro
{
	[RequireComponent(typeof(Rigidbody))]
	public class MomentumPhysics : MonoBehaviour
	{
		private Rigidbody rb;
		public Vector3 momentum;
		public float keepPercentage;
		private void Start()
		{
		}
		private void Update()
		{
		}
	}
}
