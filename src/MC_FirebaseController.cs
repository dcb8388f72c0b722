/*
 * Publishes itself as Instance on Awake and carries an isRemoteConfigLoaded flag.
 */
using UnityEngine;

public class MC_FirebaseController : MonoBehaviour
{
    public static MC_FirebaseController Instance { get; private set; }

    public bool isRemoteConfigLoaded;

    private void Awake()
    {
        Instance = this;
    }
}
