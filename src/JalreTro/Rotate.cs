/*
 * Component exposing a single speed value with Start and Update hooks.
 */
using UnityEngine;

namespace JalreTro
{
	public class Rotate : MonoBehaviour
	{
		public float speed;
		private void Start()
		{
		}
		private void Update()
		{
		}
	}
}
