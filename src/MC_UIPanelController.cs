/*
 * Publishes itself as Instance on Awake and holds the release-instruction object.
 */
using UnityEngine;

public class MC_UIPanelController : MonoBehaviour
{
    public static MC_UIPanelController Instance { get; private set; }

    public GameObject releaseInstruction;

    private void Awake()
    {
        Instance = this;
    }
}
