/*
 * Awake records the main camera's world position and the zoom container's local position, and
 * ResetPosition writes both back; the component publishes itself through the static instance.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public static CameraController instance;

    public Transform zoomContainer;
    private Vector3 startCamPos;
    private Vector3 startZoomPos;

    private void Awake()
    {
        instance = this;
        startCamPos = Camera.main.transform.position;
        startZoomPos = zoomContainer.localPosition;
    }

    public void ResetPosition()
    {
        Camera.main.transform.position = startCamPos;
        zoomContainer.localPosition = startZoomPos;
    }
}
