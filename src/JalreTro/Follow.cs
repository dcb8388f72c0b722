/*
 * Component holding a target Transform plus private position and rotation offset vectors.
 */
using UnityEngine;

namespace JalreTro
{
	public class Follow : MonoBehaviour
	{
		public Transform target;
		private Vector3 offsetPos;
		private Vector3 offsetRot;
		private void Start()
		{
		}
		private void Update()
		{
		}
	}
}
