/*
 * Component holding one MC_ElectricShot reference and no behaviour.
 */
using UnityEngine;

public class MC_ElectricShotVisual : MonoBehaviour
{
    public MC_ElectricShot m_electricShot;
}
