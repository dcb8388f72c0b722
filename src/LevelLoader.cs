/*
 * Reloads the currently active scene when LoadLevel is called, and finds the GameController at
 * Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
	private GameController gc;

	private void Start()
	{
		gc = FindObjectOfType<GameController>();
	}

	private void Update()
	{
	}

	public void LoadLevel()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
}
