/*
 * Shows a zone's unlock price and tints its unlock button by whether the player's money covers
 * that price. When the zone is unlocked, it swaps its panels.
 */
using TMPro;
using UnityEngine;

public class MC_Zone : MonoBehaviour
{
	private void Awake()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Raises the shared onZoneUnlocked event after the panel swap; money is neither checked nor
	/// charged here.
	/// </summary>
	public void UnlockZone()
	{
		lockedPanel.SetActive(false);
		unlockedPanel.SetActive(true);
		MC_Managers.Instance.onZoneUnlocked.Invoke();
	}

	public void UpdateUI()
	{
		priceTxt.text = cost.ToString();
		CheckUnlockStatus();
	}

	public void CheckUnlockStatus()
	{
		// Equal amounts count as affordable: money 100 against cost 100 picks canUnlockClr.
		unlockBtnBg.color = MC_PartsManager.Instance.money >= cost ? canUnlockClr : lockClr;
	}

	public MC_Slot[] slots;

	public GameObject lockedPanel;

	public GameObject unlockedPanel;

	public int cost;

	public TextMeshPro priceTxt;

	public SpriteRenderer unlockBtnBg;

	public Color canUnlockClr;

	public Color lockClr;
}
