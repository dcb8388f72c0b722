using UnityEngine;

/// <summary>
/// Fires OnClick when this object's collider is clicked. OnMouseDown needs a collider.
/// </summary>
public class OnClickEvent : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent OnClick;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnMouseDown() {
        OnClick.Invoke();
    }
}
