/*
 * Holds inspector-set mouse-drag settings: per-axis enable flags, sensitivity, a drag threshold,
 * per-axis minimum and maximum clamps, and look and move options. Start, Update and ResetPosition
 * run no code.
 */
using UnityEngine;

public class DragMouseToMove : MonoBehaviour
{
    public bool xAxis;
    public bool yAxis;
    public bool zAxis;
    public float sensitivity;
    public float hasMinDragThreshold;
    public float minDragThreshold;
    public float xClampMin;
    public float yClampMin;
    public float zClampMin;
    public float xClampMax;
    public float yClampMax;
    public float zClampMax;
    public bool isDragged;
    public Vector3 initialPos;
    public float initialSensitivity;
    float curSensitivity;
    public bool canLookAt;
    public bool canMove;
    Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private Vector3 mOffset;
    private float mZCoord;
    public Vector3 velo;

    public void ResetPosition()
    {

    }

    private Vector3 GetMouseAsWorldPoint()
    {
        // The default for Vector3 is the zero vector, so every call returns (0, 0, 0).
        return default;
    }

    public float smoothTime;

    
}
