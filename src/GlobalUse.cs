/*
 * Sets a GameObject and every descendant active or inactive, recursing depth-first through child
 * transforms.
 */
using UnityEngine;

public static class GlobalUse
{
    public static void SetActiveRecursively(GameObject target, bool isActive)
    {
        target.SetActive(isActive);
        for (int i = 0; i < target.transform.childCount; i++)
        {
            SetActiveRecursively(target.transform.GetChild(i).gameObject, isActive);
        }
    }
}
