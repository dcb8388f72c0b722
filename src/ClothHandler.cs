/*
 * Caches the attached Cloth and a snapshot of its skinning coefficients when enabled, so
 * ResetCoefficients can put that snapshot back later; ApplyFabric sets the solver frequency to 80.
 */
using UnityEngine;

public class ClothHandler : MonoBehaviour
{
	private Cloth cloth;

	private ClothSkinningCoefficient[] initialPoints;

	private void OnEnable()
	{
		cloth = GetComponent<Cloth>();
		initialPoints = cloth.coefficients;
	}

	private void Update()
	{
	}

	public void ApplyCut()
	{
	}

	public void ApplyFabric()
	{
		this.cloth.clothSolverFrequency = 80.0f;
	}

	public void ResetCoefficients()
	{
		this.cloth.coefficients = this.initialPoints;
	}
}
