using UnityEngine;

/// <summary>
/// While a Player-tagged collider stays inside, it is pushed along its own left and its zigzag is
/// switched off until it leaves.
/// </summary>
public class WallTrigger : MonoBehaviour
{
    public float pushForce = 10f; // İtme kuvveti
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Rigidbody rb = other.GetComponent<Rigidbody>();
            ZigZagMotion zigzag = other.GetComponentInParent<ZigZagMotion>();
            // Assumes every Player carries ZigZagMotion on itself or a parent; this runs before the
            // Rigidbody null check.
            zigzag.enableZigZag = false;
            if (rb != null)
            {
                Vector3 pushDirection = -other.transform.right;
                // Impulse is applied every physics step the player stays inside, so the push
                // builds while contact lasts.
                rb.AddForce(pushDirection * pushForce, ForceMode.Impulse);
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            ZigZagMotion zigzag = other.GetComponentInParent<ZigZagMotion>();
            zigzag.enableZigZag = true;
        }
    }
}
