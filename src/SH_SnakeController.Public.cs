/*
 * Adds public helpers to SH_SnakeController: AddTail(-3) calls Shrink(3), ScaleDown applies the
 * minimum sizes, and WinGirthProgress pays out coins.
 */
using UnityEngine;

public partial class SH_SnakeController
{
    public Transform sectionsParent;

    public void AddTail(int amount)
    {
        if (amount >= 0)
            Grow(amount);
        else
            Shrink(-amount);
    }

    public void ScaleDown()
    {
        transform.localScale = new Vector3(minGirth, minGirth, minGirth);
        headMesh.localScale = new Vector3(minHeadSize, minHeadSize, minHeadSize);
    }

    public void WinGirthProgress()
    {
        // A growIndex of 12 at lastMultiplier 1.5 pays 18 coins.
        coinsCollected = Mathf.RoundToInt(growIndex * lastMultiplier);
        CurrencyHandler.instance.AddMoney(coinsCollected);
    }
}
