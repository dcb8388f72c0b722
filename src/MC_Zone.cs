using TMPro;
using UnityEngine;

/// <summary>
/// Every method is empty, so nothing here swaps the panels, reads cost or applies the colors.
/// </summary>
public class MC_Zone : MonoBehaviour
{
	private void Awake()
	{
	}

	private void Update()
	{
	}

	public void UnlockZone()
	{
	}

	public void CheckUnlockStatus()
	{
	}

	public GameObject lockedPanel;

	public GameObject unlockedPanel;

	public int cost;

	public TextMeshPro priceTxt;

	public SpriteRenderer unlockBtnBg;

	public Color canUnlockClr;

	public Color lockClr;
}
