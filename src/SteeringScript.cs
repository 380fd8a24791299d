using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The on-screen steering wheel; CarControlScript reads its angle over its maximum.
/// </summary>
public class SteeringScript : MonoBehaviour, IDragHandler, IPointerUpHandler
{
    public float steeringWheelsteerAngle;
    public float steeringWheelMaximumsteerAngle = 200;

    public void OnDrag(PointerEventData eventData)
    {
        // Dragging right turns the wheel clockwise, so the angle goes down.
        steeringWheelsteerAngle = Mathf.Clamp(steeringWheelsteerAngle - eventData.delta.x, -steeringWheelMaximumsteerAngle, steeringWheelMaximumsteerAngle);
        transform.localEulerAngles = new Vector3(0, 0, steeringWheelsteerAngle);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        steeringWheelsteerAngle = 0;
        transform.localEulerAngles = Vector3.zero;
    }
}
