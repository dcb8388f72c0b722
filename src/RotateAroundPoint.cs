using UnityEngine;

public class RotateAroundPoint : MonoBehaviour
{
    public float turnRate;
    public Vector3 dir;
    public Transform point;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
