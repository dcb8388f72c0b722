using UnityEngine;

public class AutoMove : MonoBehaviour
{
    public Vector3 direction;
    Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
