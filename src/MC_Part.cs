/*
 * Defines a Unity component for a circuit part whose kind is one of three enum values, holding its
 * level, value, slot links, merge target, per-kind visuals and income settings as Inspector
 * fields. Of its lifecycle hooks, trigger callbacks and public calls, only the Collider coroutine
 * and CalculateIncomeRate yield a result: the coroutine switches the part's BoxCollider on after a
 * delay, and the rate method returns a constant.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class MC_Part : MonoBehaviour
{
	public MC_PartType type;

	public MC_PartData data;

	public Transform slot;

	[Header("Part Options")]
	public int currentLevel;

	public int partValue;

	public int maxLevel;

	private bool isUsed;

	public MC_Slot attachedCircuitSlot;

	public MC_GridSlot attachedGridSlot;

	[Header("Merge Options")]
	private bool canMerge;

	public MC_Part toMergePart;

	public GameObject[] batteryLevels;

	public GameObject[] lampLevels;

	public GameObject[] transformerLevels;

	public ParticleSystem mergeFX;

	[Header("Text Options")]
	public TextMeshPro levelTxt;

	[Header("Movement Options")]
	public DragMouseToMove movement;

	private Vector3 dockedPosition;

	[Header("Battery Options")]
	public Animator batteryAnim;

	[Header("Lamp Options")]
	public MeshRenderer[] lampBulbMesh;

	public Material lampUnlitMat;

	public Material lampLitMat;

	public ParticleSystem lampGlow;

	private Coroutine stopLamp;

	public bool canEmit;

	private Coroutine emitResetter;

	public bool isEmitting;

	[Header("Transformer Options")]
	public bool isTransformerActive;

	[Header("Income Options")]
	private bool canGenerateIncome;

	private int baseIncomeRate;

	public int maxIncomeRate;

	public int currentIncomeRate;

	public GameObject incomeFXHolder;

	public TextMeshPro incomeFXTxt;

	private Coroutine incomeLoop;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void LateUpdate()
	{
	}

	private void OnTriggerStay(Collider other)
	{
	}

	private void OnTriggerExit(Collider other)
	{
	}

	private void OnDestroy()
	{
	}

	public void Initialize(int lvl)
	{
	}

	public void DockToSlot(Transform slot, bool onCircuit)
	{
	}

	public void TogglePart(bool isActive)
	{
	}

	public void DisablePart()
	{
	}

	private void Merge()
	{
	}

	private void IncrementLevel()
	{
	}

	public void RemovePart()
	{
	}

	public void BatteryBob()
	{
	}

	public void SetCustomUpgradeLevel(int newLevel)
	{
	}

	public void SetIllumination(bool isEnabled)
	{
	}

	private IEnumerator _StopLamp(float duration)
	{
		yield return null;
	}

	private void GenerateIncome()
	{
	}

	/// <summary>
	/// Returns 0 whatever the level, type or income fields hold, so any caller summing rates gets 0
	/// from this part.
	/// </summary>
	public int CalculateIncomeRate()
	{
		return 0;
	}

	private IEnumerator _GenerateIncome()
	{
		yield return null;
	}

	public void ResetPosition()
	{
	}

	private IEnumerator _ResetPosition()
	{
		yield return null;
	}

	private IEnumerator RevokeCanEmit()
	{
		yield return null;
	}

	public void ResetDockedPosition()
	{
	}

	private void ResetLamps()
	{
	}

	public void SetLampOrientation(bool isSlotted)
	{
	}

	/// <summary>
	/// Must be started through StartCoroutine. It waits half a second of scaled game time, so with
	/// Time.timeScale at 0 the collider stays off. It then enables the BoxCollider on this
	/// GameObject; if none is attached, GetComponent returns null and the assignment throws.
	/// </summary>
	public IEnumerator Collider()
	{
		yield return new WaitForSeconds(0.5f);
		GetComponent<BoxCollider>().enabled = true;
	}

	/// <summary>
	/// Explicit values 0 to 2 keep each serialized integer tied to the same kind.
	/// </summary>
	public enum MC_PartType
	{
		BATTERY = 0,
		LAMP = 1,
		TRANSFORMER = 2
	}
}
