/*
 * Holds sensitivity bounds and publishes itself as static s on Awake.
 */
using UnityEngine;

public class Hub : MonoBehaviour
{
    public static Hub s;

    public float maxSensitivity;
    public float minSensitivity;

    private void Awake()
    {
        s = this;
    }
}
