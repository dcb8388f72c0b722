/*
 * Creates an empty list for changed mesh renderers at Start; its Update does no work.
 */
using System.Collections.Generic;
using UnityEngine;

public class FadeObstructingObjects : MonoBehaviour
{
	private GameObject player;

	private List<MeshRenderer> changedMeshes;

	private void Start()
	{
		changedMeshes = new List<MeshRenderer>();
	}

	private void Update()
	{
	}
}
