/*
 * Places the object once, at Start, on the first PathCreator in the scene, using the path's point
 * and rotation at distanceTravelled plus the position and angle offsets.
 */
using UnityEngine;
using PathCreation;

public class CameraFollowPath : MonoBehaviour
{

    PathCreator pathCreator;
    float speed;
    float initSpeed;
    float distanceTravelled;
    Vector3 pathPosition;

    Vector3 pathEuler;

    Vector3 posOffset;
    Vector3 eulerOffset;

    private void Awake()
    {
        pathCreator = FindObjectOfType<PathCreator>();
    }
    // Start is called before the first frame update
    void Start()
    {
        StartMoving();
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void StartMoving()
    {
        // Loop wraps distances past the path's end back to its start.
        transform.position = pathCreator.path.GetPointAtDistance(distanceTravelled, PathCreation.EndOfPathInstruction.Loop) + posOffset;
        transform.eulerAngles = pathCreator.path.GetRotationAtDistance(distanceTravelled, PathCreation.EndOfPathInstruction.Loop).eulerAngles + eulerOffset;
    }
    #region Utils

    #endregion
}
