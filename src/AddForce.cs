/*
 * Component carrying a single inspector-editable force vector; its Start and Update hooks are
 * empty.
 */
using UnityEngine;

public class AddForce : MonoBehaviour
{
	public Vector3 force;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
