/*
 * Plain data holder for one joystick's name, axis and value.
 */
using UnityEngine;

public class MovingJoystick
{
	public string joystickName;
	public Vector2 joystickAxis;
	public Vector2 joystickValue;
}
