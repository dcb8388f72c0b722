/*
 * Locks the mouse cursor and hides it once, when the component starts.
 */
using UnityEngine;

public class CursorScript : MonoBehaviour
{
	private void Start()
	{
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
	}

	private void Update()
	{
	}
}
