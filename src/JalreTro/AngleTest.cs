/*
 * Component holding a target Transform; ExecuteAlways lets its Update run in edit mode as well as
 * play mode.
 */
using UnityEngine;

namespace JalreTro
{
	[ExecuteAlways]
	public class AngleTest : MonoBehaviour
	{
		public Transform target;
		private void Update()
		{
		}
	}
}
