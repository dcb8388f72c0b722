/*
 * Returns GameController.Instance.currentLevel plus one, so a stored 0 reads as 1.
 */
using UnityEngine;

public class EnvironmentController : MonoBehaviour
{
	public LevelEnvironment currentEnvironmentController;

	public int GetLevel()
	{
		return GameController.Instance.currentLevel + 1;
	}
}
