using UnityEngine;

/// <summary>
/// Runs in the editor as well as in play mode.
/// </summary>
[ExecuteInEditMode]
public class UpdateMatrix : MonoBehaviour
{
    [SerializeField] public Renderer sourceObject; // Kaynak nesne (Renderer bileşeni olmalı)

    private Material material;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
