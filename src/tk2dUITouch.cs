/*
 * An immutable touch snapshot, copied from a Unity Touch or built from explicit values. A reserved
 * finger id constant is provided for the mouse pointer.
 */
using UnityEngine;

public struct tk2dUITouch
{
	public const int MOUSE_POINTER_FINGER_ID = 9999;  // I wonder if touch ids can be negative?
	
	/// <summary>
	/// The call to this() zero-initialises the struct so its auto-property backing fields are
	/// assigned before the private setters run.
	/// </summary>
	public tk2dUITouch(TouchPhase _phase, int _fingerId, Vector2 _position, Vector2 _deltaPosition, float _deltaTime) : this()
	{
		phase = _phase;
		fingerId = _fingerId;
		position = _position;
		deltaPosition = _deltaPosition;
		deltaTime = _deltaTime;
	}
	
	public tk2dUITouch(Touch touch) : this() {
		phase = touch.phase;
		fingerId = touch.fingerId;
		position = touch.position;
		deltaPosition = touch.deltaPosition;
		deltaTime = touch.deltaTime;
	}
	
	public TouchPhase phase { get; private set; }
	public int fingerId { get; private set; }
	public Vector2 position { get; private set; }
	public Vector2 deltaPosition { get; private set; }
	public float deltaTime { get; private set; }
	
	
	/// <summary>
	/// Joins phase, finger id, position, delta position and delta time, separated by commas.
	/// </summary>
	public override string ToString()
	{
		return phase.ToString() + ","+fingerId+","+position+","+deltaPosition+","+deltaTime;
	}
}
