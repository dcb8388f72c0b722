/*
 * Component holding a single isElectrified flag.
 */
using UnityEngine;

public class MC_teleporter : MonoBehaviour
{
    public bool isElectrified;
}
