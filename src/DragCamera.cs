using UnityEngine;

/// <summary>
/// Pans the camera along X only, from horizontal mouse movement, and eases toward the target every
/// frame.
/// </summary>
public class DragCamera : MonoBehaviour
{
    public float sensitivity;
    public float smoothSpeed;

    private Vector3 lastMousePosition;
    private Vector3 desiredPosition;

    private bool dragging = true; //dragging lever condition

    // Start is called before the first frame update
    void Start()
    {
        desiredPosition = transform.position;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (Input.GetMouseButtonDown(0) && dragging) { //mouse drag
            lastMousePosition = Input.mousePosition;
        }

        if(Input.GetMouseButton(0) && dragging) {
            Vector3 delta = Input.mousePosition - lastMousePosition;
            // Negative, so the view moves opposite to the drag, as if pulling the world.
            desiredPosition += Vector3.right * -delta.x * sensitivity;

            lastMousePosition = Input.mousePosition;
        }

        // A fixed fraction per frame, so easing speed depends on frame rate. 0 freezes the camera,
        // 1 snaps it.
        transform.position = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);
    }

    
}
