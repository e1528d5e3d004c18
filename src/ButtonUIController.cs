using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An on-screen hold button (left, right, nitro): its input is its value while pressed and 0 once released.
/// </summary>
public class ButtonUIController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float value = 1f;
    public float input;

    public void OnPointerDown(PointerEventData eventData)
    {
        input = value;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        input = 0;
    }
}
