/*
 * Component carrying a serializable MC_LoopData with one isControllable flag.
 */
using UnityEngine;

public class MC_loopScript : MonoBehaviour
{
    public MC_LoopData data = new MC_LoopData();
}

[System.Serializable]
public class MC_LoopData
{
    public bool isControllable;
}
