/*
 * Moves the object forward at speed every frame while its first child swings sideways on a sine
 * wave and spins. When enableZigZag is off, as WallTrigger sets it while a player touches a wall,
 * the child is centered and spins three times as fast. A coroutine started in Start makes the
 * child jump at random by briefly handing it to physics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZigZagMotion : MonoBehaviour
{

    [Header("Movement Settings")]
    public float speed = 5f;
    public float amplitude = 2f;
    public float frequency = 1f;
    public float rotationSpeed = 100f;
    public float jumpForce;

    private Transform childTransform;
    private float initialPositionX;
    private bool isJumping = false;
    public bool enableZigZag = true;
    void Start()
    {
        // The object needs at least one child.
        childTransform = transform.GetChild(0);
        initialPositionX = childTransform.position.x;
        StartCoroutine(Jump());
    }
    void Update()
    {
        // Move the object forward
        if(enableZigZag)
        {
            transform.position += transform.forward * Time.deltaTime * speed;
            // Zigzag movement in the local space
            float x = Mathf.Sin(Time.time * frequency) * amplitude;
            // x swings between -amplitude and +amplitude; with frequency 1, one full swing takes
            // about 6.28 seconds.
            childTransform.localPosition = new Vector3(x, childTransform.localPosition.y, childTransform.localPosition.z);
            // Rotate around their own axis
            childTransform.Rotate(Vector3.up, rotationSpeed * Time.deltaTime);
        }
        else
        {
            childTransform.localPosition = new Vector3(0, childTransform.localPosition.y, childTransform.localPosition.z);
            transform.position += Time.deltaTime * speed * transform.forward;
            childTransform.Rotate(Vector3.up, rotationSpeed * 3 * Time.deltaTime);
        }
    }

    IEnumerator Jump()
    {
        // The integer overload of Random.Range excludes its maximum, so the first wait is 0 to 4
        // whole seconds.
        yield return new WaitForSeconds(Random.Range(0, 5));
        while (true)
        {
            // The chance is checked about once a second at 2%, so jumps come about once per 50
            // checks.
            if (Random.value > 0.98f && !isJumping)
            {
                isJumping = true;
                childTransform.GetComponent<Collider>().excludeLayers = 3;
                Rigidbody rb = childTransform.GetComponent<Rigidbody>();
                rb.isKinematic = false;
                rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
                // isJumping stays set through this wait, so no second jump starts; afterward the
                // body returns to kinematic.
                yield return new WaitForSeconds(4f);
                rb.isKinematic = true;
                childTransform.GetComponent<Collider>().excludeLayers = 0;
                isJumping = false;
            }

            yield return new WaitForSeconds(1f);
        }
    }
}
