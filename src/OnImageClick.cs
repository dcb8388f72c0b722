/*
 * Raises onClick as soon as a pointer is pressed on this object, before release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class OnImageClick : MonoBehaviour, IPointerDownHandler
{
    public UnityEvent onClick;

    public void OnPointerDown(PointerEventData eventData) { onClick.Invoke(); }
}
