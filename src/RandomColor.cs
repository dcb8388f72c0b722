using UnityEngine;

public class RandomColor : MonoBehaviour
{
    public Color[] colors;
    // Start is called before the first frame update
    void Start()
    {

    }

}
