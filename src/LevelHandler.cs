/*
 * Ends a level by storing the multiplier on the snake controller, raising PlayerStopped, then
 * calling FinishRun.
 */
using UnityEngine;

public class LevelHandler : MonoBehaviour
{
    public static LevelHandler Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void EndLevel(float multiplier)
    {
        SH_SnakeController.Instance.lastMultiplier = multiplier;
        EventManager.PlayerStopped?.Invoke();
        SH_SnakeController.Instance.FinishRun();
    }
}
