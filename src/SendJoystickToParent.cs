/*
 * Forwards joystick moves to the vehicle controller's main vehicle input.
 */
using UnityEngine;

public class SendJoystickToParent : MonoBehaviour {

	public VehicleController VC;
	
	void On_JoystickMove(MovingJoystick move)
	{
		VC.controllMainJoystick(move.joystickValue);
	}
	
}
