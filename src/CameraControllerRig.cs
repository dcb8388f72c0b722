/*
 * Keeps a camera rig on the average position of its active targets and tracks a zoom level from
 * the player's size. Awake records the rig's starting position into the playerStartCamOffset
 * fields, which later act as the z offset and zoom endpoint. Each LateUpdate first advances a
 * timed explosion move, which SetStartPositionAndSize starts and which ends when its timer reaches
 * camZoomExplodeDuration. Then, if any targets are listed, it runs Move and Zoom.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraControllerRig : MonoBehaviour
{

    public float dampTime = 0.2f;
    public float screenEdgeBuffer;
    public List<GameObject> targets;
    public float minZoomSize;

    private Camera m_Camera;
    private float zoomSpeed;
    private Vector3 moveVelocity;
    private Vector3 desiredPosition;
    private float camFieldOfView;
    [SerializeField]private float camZoomLevel;
    public float playerStartCamOffsetX;
    public float playerStartCamOffsetY;
    public float playerStartCamOffsetZ;
    [SerializeField]private float playerExplodeCamOffsetY;
    [SerializeField]private float playerExplodeCamOffsetZ;
    [SerializeField]private float camZoomExplodeDuration;
    private float camZoomTimer;
    private bool isCamExplodeZooming;
    private Vector3 moveToPosition;
    public bool moveX;

    private void Awake()
    {
        m_Camera = GetComponentInChildren<Camera>();
        screenEdgeBuffer = 10;
        // camFieldOfView holds the field of view in degrees, so screenEdgeBuffer 10 at a FOV of 60 gives
        // a buffer factor of 1 + 10/60.
        camFieldOfView = m_Camera.fieldOfView;
        // This runs before playerStartCamOffsetZ is overwritten below, so it adds the inspector
        // value of that field. From here on the field holds the rig's starting z.
        camZoomLevel = transform.position.z + playerStartCamOffsetZ;
        playerStartCamOffsetX = transform.position.x;
        playerStartCamOffsetY = transform.position.y;
        playerStartCamOffsetZ = transform.position.z;
        playerExplodeCamOffsetY = 5;
        playerExplodeCamOffsetZ = -3;
        moveToPosition = new Vector3(playerStartCamOffsetX, playerStartCamOffsetY, playerStartCamOffsetZ);
    }
    private void LateUpdate()
    {
        ZoomAfterExplode();
        if (targets.Count == 0) return;
        Move();
        Zoom();
    }
    private void ZoomAfterExplode()
    {
        if (isCamExplodeZooming)
        {
            Debug.Log("ZoomAfterExplode");
            // The blend factor camZoomTimer / camZoomExplodeDuration climbs from 0 to 1; with a
            // duration of 2 it is 0.5 after one second.
            camZoomLevel = Mathf.Lerp(m_Camera.fieldOfView, playerStartCamOffsetZ, camZoomTimer / camZoomExplodeDuration);
            // Each frame lerps from the camera's current position, so the approach is faster than
            // linear. The end point sits above and behind the rig by the explode offsets: (0, 5,
            // -3) after Awake, or -2 on z once FindRequiredSize has run with moveX off.
            m_Camera.transform.position = Vector3.Lerp(m_Camera.transform.position, new Vector3(transform.position.x, transform.position.y + playerExplodeCamOffsetY, gameObject.transform.position.z + playerExplodeCamOffsetZ), camZoomTimer / camZoomExplodeDuration);
            camZoomTimer += Time.deltaTime;
            if (camZoomTimer >= camZoomExplodeDuration)
            {
                isCamExplodeZooming = false;
                camZoomTimer = 0;
            }
        }
    }
    private void Move()
    {
        // With moveX on, all three axes ease toward the target over about dampTime; with it off, x
        // is kept and y and z jump straight there.
        if (moveX)
        {
            FindAveragePosition();
            transform.position = Vector3.SmoothDamp(transform.position, desiredPosition, ref moveVelocity, dampTime); 
           
        }
        else
        {
            FindAveragePosition();
            transform.position = new Vector3(transform.position.x, desiredPosition.y, desiredPosition.z);
        }
    }
    private void FindAveragePosition()
    {
        // Example: active targets at (0,0,0) and (2,0,4) with playerStartCamOffsetZ -10 give
        // (1,0,-8). With no active target the sum stays zero, giving (0,0,offset).
        Vector3 averagePos = new Vector3();
        int numTargets = 0;

        for (int i = 0; i < targets.Count; i++)
        {
            if (!targets[i].activeSelf)
                continue;

            averagePos += targets[i].transform.position;
            numTargets++;
        }


        if (numTargets > 0)
            averagePos /= numTargets;

        averagePos += Vector3.forward * playerStartCamOffsetZ;
        desiredPosition = averagePos;
    }
    private void Zoom()
    {
            float requiredSize = FindRequiredSize();
            float playerSize = 0;
            float targetPlayerSize = 0;
            for (int i = 0; i < targets.Count; i++)
            {
                if(!targets[i].gameObject.activeSelf) continue;
                if (targets[i].tag == "Player")
                {
                    playerSize = targets[i].GetComponent<ControlleCubeBehaviour>().playerMovement.size;
                    targetPlayerSize = targets[i].GetComponent<ControlleCubeBehaviour>().playerMovement.targetSize;
                }
            }
            // requiredSize / 4 reaches 1 at a size of 4; Lerp clamps larger values.
            camZoomLevel = Mathf.Lerp(minZoomSize, playerStartCamOffsetZ, requiredSize / 4);
    }
    private float FindRequiredSize()
    {
        // With a field of view of 60, a buffer of 10 and a target size of 3, the result is about
        // 1.17 + 3 = 4.17, which puts Zoom's ratio past 1. Without an active Player the size stays
        // 2; with no active target the result is 1.
        float sizeBuffer = 1 + (screenEdgeBuffer / (camFieldOfView));
        if(moveX)
        {
            float sizeX = Mathf.Abs(-2);
            float size = Mathf.Abs(-2);
            bool hasActiveTarget = false;
            for (int i = 0; i < targets.Count; i++)
            {
                if (!targets[i].activeSelf)
                    continue;

                hasActiveTarget = true;
                if (targets[i].tag == "Player")
                {
                    ControlleCubeBehaviour playerBehaviours = targets[i].GetComponent<ControlleCubeBehaviour>();
                    sizeX = playerBehaviours.playerMovement.targetSize * 0.3f;
                    size = playerBehaviours.playerMovement.targetSize;
                }
            }
            if (!hasActiveTarget) return 1;
            return sizeBuffer + size;
        }
        else
        {
            // This branch also resets the explode offsets, so later explosion moves end 2 units
            // behind the rig instead of 3.
            playerExplodeCamOffsetY = 5;
            playerExplodeCamOffsetZ = -2;
            return 1;
        }

    }

    public void SetStartPositionAndSize()
    {
        FindAveragePosition();

        // Zeroing the SmoothDamp velocity makes the next follow start from rest; the explosion
        // timer is reset only when ZoomAfterExplode finishes.
        moveVelocity = Vector3.zero;
        isCamExplodeZooming = true;
    }
}
