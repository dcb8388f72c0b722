/*
 * Serializable pairing of an MC_Part with the Transform slot it sits in.
 */
using UnityEngine;

[System.Serializable]
public class MC_GridSlotItem
{
    public MC_Part item;
    public Transform itemSlot;
}
