/*
 * Forwards joystick moves to the vehicle controller's throttle input.
 */
using UnityEngine;

public class SendJoystickThrottleToParent : MonoBehaviour {

	public VehicleController VC;
	
	void On_JoystickMove(MovingJoystick move)
	{
		VC.controllThrottle(move.joystickValue);
	}
	
}
