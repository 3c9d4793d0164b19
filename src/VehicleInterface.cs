using UnityEngine;

/// <summary>
/// What VehicleController asks of each vehicle it can enter.
/// </summary>
public interface VehicleInterface {
	void enterObject();
	void exitObject();
	void controllVehicleMain(Vector2 mainJoystick);
	void controllVehicleThrottle(Vector2 throttle);
	void shoot();
	Vector3 getCameraPosition();
	Vector3 getLookPosition();
	Transform getCamera();
	Transform getLook();
	Transform getShort();
	Transform getPosition();
	bool isDead();
	PointController.pointsCollect getType();
}
