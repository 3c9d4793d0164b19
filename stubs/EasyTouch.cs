// Stand-in for the EasyTouch plug-in: the on-screen buttons and joysticks. The host sends
// On_JoystickMove with a MovingJoystick for a stick move.
using UnityEngine;

public class EasyButton : MonoBehaviour
{
	public bool enable = true;
	public bool isActivated = true;
	public Texture2D ActiveTexture;
	public Texture2D NormalTexture;
}

public class EasyJoystick : MonoBehaviour
{
}

public class MovingJoystick
{
	public Vector2 joystickValue;
}
