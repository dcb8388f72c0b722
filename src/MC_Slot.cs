/*
 * Holds one circuit slot's Inspector settings and state, and can swap the slotted part for a
 * freshly instantiated prefab looked up by name and material. Afterwards it can snap that part
 * onto the slot's position.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Triggers, slotting and rate updates have empty bodies and change no field here; RemovePart and
/// PlacePart swap and place the slotted part. The other public fields keep what the Inspector assigns.
/// </summary>
public class MC_Slot : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
	}

	private void OnTriggerExit(Collider other)
	{
	}

	public void RemoveAttachedItem(MC_Part part)
	{
	}

	public void ReplaceAttachedItem(MC_Part oldPart, MC_Part newPart)
	{
	}

	private void UpdateSlot()
	{
	}

	public void SlotPart(MC_Part _part)
	{
	}

	private void ResetSlot()
	{
	}

	public void UpdateSlottedInput(int rate)
	{
	}

	public void UpdateReceivedInput(bool _canEmit)
	{
	}

	private void UpdateJunctions(bool isActive)
	{
	}

	private void UpdateConnections()
	{
	}

	/// <summary>
	/// Started as a coroutine, this finishes at once without yielding a frame.
	/// </summary>
	private IEnumerator _HitTransformer(MC_ElectricShot shot)
	{
		yield break;
	}

	private void SparkSlotFX()
	{
	}

	/// <summary>
	/// Destroys any current part. It then instantiates each prefab in the circuit manager's list
	/// whose name equals partName, so with duplicate names the last match becomes slottedPart.
	/// </summary>
	public void RemovePart(string partName, string matName)
	{
		if (slottedPart != null)
			Destroy(slottedPart.gameObject);
		foreach (GameObject prefab in MC_CircuitManager.Instance.parts)
		{
			if (prefab.name == partName)
				slottedPart = Instantiate(prefab).GetComponent<MC_Part>();
		}
		// Array.Find takes the first material whose matName matches. When none matches, the raw
		// matName string is stored instead, so an unknown "Gold" stays "Gold".
		MC_PartsManager.MC_PartMaterial material = System.Array.Find(MC_PartsManager.Instance.materials, m => m.matName == matName);
		slottedPart.data.materialName = material != null ? material.name : matName;
	}

	/// <summary>
	/// Only the world position is copied from the slot, so the part's rotation and parent are left
	/// as they were.
	/// </summary>
	public void PlacePart()
	{
		if (slottedPart != null)
			slottedPart.transform.position = transform.position;
	}

	public string slotName;

	public string[] prefabTypes;

	[Header("Input Options")]
	public MC_Part.MC_PartType slottedType;

	public MC_SlotStatus slotStatus;

	private bool canSlot;

	private bool slotted;

	public MC_Part partInRange;

	public MC_Part slottedPart;

	[Header("Input Options")]
	public float totalInputRate;

	public float slottedInputRate;

	public float receivedInputRate;

	[Header("Emitting Options")]
	public int outputRate;

	public bool canEmit;

	public float incomeRate;

	[Header("Consuming Options")]
	public int consumptionRate;

	[Header("Transformer Options")]
	public float amplificationRate;

	[Header("Connection Options")]
	public MC_Slot[] connectedSlots;

	public MC_ElectricPath electricPath;

	public bool hasShot;

	public GameObject loopObject;

	[Header("Junction Options")]
	public GameObject[] connectedJunctions;

	[Header("FX Options")]
	public ParticleSystem onSlotFX;

	/// <summary>
	/// The three values slotStatus can hold.
	/// </summary>
	public enum MC_SlotStatus
	{
		Unused,
		Emitting,
		Consuming
	}
}
