using UnityEngine;

public class TextureOffsetter : MonoBehaviour
{
    public float scrollX;
    public float scrollY;
    // Update is called once per frame
    void Update()
    {

    }

}
