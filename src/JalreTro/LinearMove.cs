/*
 * Component storing a speed, a move vector, a private time value and the original position.
 */
using UnityEngine;

namespace JalreTro
{
	public class LinearMove : MonoBehaviour
	{
		private float time;
		public float speed;
		public Vector3 moveVector;
		private Vector3 originalPosition;
		private void Start()
		{
		}
		private void Update()
		{
		}
	}
}
