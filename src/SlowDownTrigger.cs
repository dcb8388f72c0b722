using UnityEngine;

public class SlowDownTrigger : MonoBehaviour
{
    public string objtag;
    private TimeManagerScript tm;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnTriggerEnter(Collider other)
    {

    }
}
