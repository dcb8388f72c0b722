/*
 * MonoBehaviour with Start and Update hooks and no fields of its own.
 */
using UnityEngine;

namespace JalreTro
{
	public class SnakeSteer : MonoBehaviour
	{
		private void Start()
		{
		}
		private void Update()
		{
		}
	}
}
