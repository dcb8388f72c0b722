/*
 * Each LateUpdate, turns this object toward m_Target by a fraction m_Speed × deltaTime of the
 * remaining rotation, so it eases toward the target instead of snapping.
 */
using UnityEngine;

public class LookAtScript : MonoBehaviour
{
	public Transform m_Target;

	public float m_Speed;

	private void Start()
	{
	}

	private void LateUpdate()
	{
		Vector3 toTarget = m_Target.position - transform.position;
		var targetRotation = Quaternion.LookRotation(toTarget);
		// Slerp clamps t to 0..1, so once m_Speed × deltaTime reaches 1 the object faces the
		// target at once.
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, m_Speed * Time.deltaTime);
	}
}
