/*
 * A ScriptableObject asset wrapping a single float value.
 */
using UnityEngine;

public class FloatVariable : ScriptableObject
{
	public float value;
}
