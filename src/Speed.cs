/*
 * Publishes speed settings statically through Instance, assigned on Awake.
 */
using UnityEngine;

public class Speed : MonoBehaviour
{
    public static Speed Instance;

    public float initSpeed;
    public float carSpawnSpeedMult;
    public float movSpeed;

    private void Awake()
    {
        Instance = this;
    }
}
