// Stand-in for EasyTouch's EasyJoystick (on-screen stick) and MovingJoystick (its event argument).
// The host moves the stick with EasyJoystick.HostMove(axis), once per frame while it is held, and lets go with HostRelease().
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
	public delegate void JoystickMoveHandler(MovingJoystick move);
	public delegate void JoystickMoveEndHandler(MovingJoystick move);
	public static event JoystickMoveHandler On_JoystickMove;
	public static event JoystickMoveEndHandler On_JoystickMoveEnd;

	// Screen layout of the stick (set by the game for the screen's aspect ratio).
	public Vector2 JoystickPositionOffset;
	public float ZoneRadius = 100f;
	public float TouchSize = 30f;
	public float deadZone = 20f;

	// axis: the stick's position, each component in -1..1 (x right, y up).
	public static void HostMove(Vector2 axis)
	{
		if (On_JoystickMove != null) On_JoystickMove(new MovingJoystick { joystickAxis = axis, joystickValue = axis });
	}

	public static void HostRelease()
	{
		if (On_JoystickMoveEnd != null) On_JoystickMoveEnd(new MovingJoystick());
	}
}

public class MovingJoystick
{
	public Vector2 joystickAxis;
	public Vector2 joystickValue;

	// Angle of the stick measured from up, counter-clockwise positive as the callers turn by it (Euler z).
	public float Axis2Angle(bool inDegree = true)
	{
		float angle = Mathf.Atan2(-joystickAxis.x, joystickAxis.y);
		return inDegree ? angle * Mathf.Rad2Deg : angle;
	}
}
