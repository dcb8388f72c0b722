using UnityEngine;

public class TimeManagerScript : MonoBehaviour
{
    public float slowdownFactor;
    public float slowdownLength;
    bool activeSlowMo = false;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DoSlowMotion()
    {

    }

    public void ActivateSlowMo()
    {

    }

    public void DeactivateSlowMo()
    {

    }

}
