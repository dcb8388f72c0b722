using UnityEngine;

/// <summary>
/// LateUpdate runs after every Update, so the target has finished moving before it is followed.
/// </summary>
public class FollowScript : MonoBehaviour
{
    public bool XAxis;
    public bool YAxis;
    public bool ZAxis;
    public GameObject FollowingObject;
    public string objTag;
    public float XOffset;
    public float YOffset;
    public float ZOffset;
    public float XClamp;
    public float dampening;
    Vector3 velocity;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void LateUpdate()
    {

    }
}
