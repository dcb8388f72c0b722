/*
 * Component exposing a momentum setting and a public SpawnBall entry point.
 */
using UnityEngine;

namespace JalreTro
{
	public class BallSpawner : MonoBehaviour
	{
		public float momentum;
		private void Start()
		{
		}
		public void SpawnBall()
		{
		}
	}
}
