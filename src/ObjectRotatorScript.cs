/*
 * Spins the object about its local Z axis by turnRate degrees on every physics step, so its speed
 * follows the fixed timestep rather than the frame rate.
 */
using UnityEngine;

public class ObjectRotatorScript : MonoBehaviour
{
	public float turnRate;

	public Vector3 dir;

	private UIController ui;

	private GameController gc;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void FixedUpdate()
	{
		transform.Rotate(0f, 0f, turnRate);
	}
}
