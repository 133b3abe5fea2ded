/*
 * Stand-in for the EasyTouch joystick (EasyJoystick): while the host pushes it, it raises
 * On_JoystickMove each frame with its name and axis, and On_JoystickMoveEnd once when let go.
 */
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
	public delegate void JoystickMoveHandler (MovingJoystick move);

	public static event JoystickMoveHandler On_JoystickMove;
	public static event JoystickMoveHandler On_JoystickMoveEnd;

	public string JoystickName = "MoveJoystick";
	// The host's: where the stick is pushed.
	public Vector2 JoystickAxis;
	private bool isMoving;

	private void Update ()
	{
		MovingJoystick move = new MovingJoystick ();
		move.joystickName = JoystickName;
		move.joystickAxis = JoystickAxis;
		if (JoystickAxis.x != 0 || JoystickAxis.y != 0) {
			isMoving = true;
			if (On_JoystickMove != null) {
				On_JoystickMove (move);
			}
		} else if (isMoving) {
			isMoving = false;
			if (On_JoystickMoveEnd != null) {
				On_JoystickMoveEnd (move);
			}
		}
	}
}
