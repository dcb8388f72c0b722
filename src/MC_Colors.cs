/*
 * Holds an Inspector-set array of electricity materials.
 */
using UnityEngine;

public class MC_Colors : MonoBehaviour
{
    public Material[] electricityMaterials;
}
