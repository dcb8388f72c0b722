using UnityEngine;

public static class GlobalUse
{
    public static void SetActiveRecursively(GameObject obj, bool isActive)
    {
        obj.SetActive(isActive);
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            SetActiveRecursively(obj.transform.GetChild(i).gameObject, isActive);
        }
    }
}
