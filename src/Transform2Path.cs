/*
 * Moves this object to the first point of the path whose PathCreator sits on Paths[0]'s parent.
 */
using System.Collections.Generic;
using PathCreation;
using UnityEngine;

public class Transform2Path : MonoBehaviour
{
	public List<Transform> Paths;

	public void InitializePath()
	{
		transform.position = Paths[0].parent.GetComponent<PathCreator>().path.GetPoint(0);
	}
}
