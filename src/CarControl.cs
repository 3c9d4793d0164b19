using UnityEngine;

/// <summary>
/// Drives the car from the main joystick: y forward or back, x steers.
/// </summary>
public class CarControl : MonoBehaviour {

	public float maxSpeed = 20;
	public float steerSpeed = 90;

	public void controllVehicleMain (Vector2 mainJoystick) {
		transform.Rotate(Vector3.up, mainJoystick.x * steerSpeed * Time.deltaTime, Space.World);
		rigidbody.velocity = transform.forward * (mainJoystick.y * maxSpeed);
	}
}
