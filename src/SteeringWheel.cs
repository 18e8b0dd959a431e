using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The on-screen steering wheel of steering mode 1: a drag turns it by its horizontal delta, and
/// letting go returns it to the centre.
/// </summary>
public class SteeringWheel : MonoBehaviour, IDragHandler, IPointerUpHandler
{
	[Header("Largest Angle the Wheel Turns Either Way")]
	public float maximumSteeringAngle = 200;

	private float wheelAngle;

	public void OnDrag(PointerEventData eventData)
	{
		wheelAngle = Mathf.Clamp(wheelAngle + eventData.delta.x, -maximumSteeringAngle, maximumSteeringAngle);
		transform.rotation = Quaternion.Euler(0, 0, -wheelAngle);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		wheelAngle = 0;
		transform.rotation = Quaternion.Euler(0, 0, 0);
	}

	/// <summary>
	/// The wheel's angle over its maximum: -1 full left to 1 full right.
	/// </summary>
	public float GetClampedValue()
	{
		return wheelAngle / maximumSteeringAngle;
	}
}
