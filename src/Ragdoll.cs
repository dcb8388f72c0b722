using UnityEngine;

public class Ragdoll : MonoBehaviour
{
    public GameObject root;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ActivateRagdoll()
    {
        foreach(var c in GetComponentsInChildren<Collider>())
        {
            c.enabled = true;
        }

        foreach(var b in GetComponentsInChildren<Rigidbody>())
        {
            b.isKinematic = false;
        }

        // GetComponentsInChildren also returns this object's own Rigidbody, so the loop above made
        // it dynamic; this line must come after the loop to set it back to kinematic.
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        // Requires an Animator on this object or below it, or the next line throws.
        var animator = gameObject.GetComponentInChildren<Animator>();
        // Disabling the Animator stops it from overriding the physics-driven bone poses.
        animator.enabled = false;
    }

    public void DeactivateRagdoll()
    {
        
    }
}
