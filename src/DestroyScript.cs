/*
 * Lets callers destroy this component's GameObject, optionally after a delay in seconds.
 */
using UnityEngine;

public class DestroyScript : MonoBehaviour
{
	public void Destroy(float timer = 0f)
	{
		Destroy(gameObject, timer);
	}
}
