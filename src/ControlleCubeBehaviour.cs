/*
 * Holds a serializable pair of size and targetSize values, nested so it appears in the Inspector.
 */
using UnityEngine;

public class ControlleCubeBehaviour : MonoBehaviour
{
    public PlayerMovement playerMovement = new PlayerMovement();

    [System.Serializable]
    public class PlayerMovement
    {
        public float size;
        public float targetSize;
    }
}
