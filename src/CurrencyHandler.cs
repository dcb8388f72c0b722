/*
 * Publishes itself statically on Awake and adds given amounts to GameManager.Instance.money.
 */
using UnityEngine;

public class CurrencyHandler : MonoBehaviour
{
    public static CurrencyHandler instance;

    private void Awake()
    {
        instance = this;
    }

    public void AddMoney(int amount)
    {
        GameManager.Instance.money += amount;
    }
}
