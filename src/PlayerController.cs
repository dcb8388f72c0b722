/*
 * Component holding one procedural flag and no behaviour.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	public bool procedural;
}
