/*
 * Keeps an integer Current that AddWans increases and RemoveWans decreases by the given amount.
 */
using UnityEngine;

public class MC_WanManager : MonoBehaviour
{
    public static MC_WanManager Instance { get; private set; }

    public int Current;

    private void Awake()
    {
        Instance = this;
    }

    public void AddWans(int amount)
    {
        Current += amount;
    }

    public void RemoveWans(int amount)
    {
        Current -= amount;
    }
}
