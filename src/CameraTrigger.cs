/*
 * Acts as a trigger volume that tells the player's camera script and vehicle scripts whether
 * something is inside it. Start finds the camera component on the object tagged Player and a
 * VehicleController by object name. Enter and exit events then set an inside flag to true or
 * false, chosen by the colliding object's layer and, on layer 12, by its vehicleType kind.
 */
using UnityEngine;

public class CameraTrigger : MonoBehaviour {

	public MoveCamera3rdPerson goatCamera;
	public VehicleController vc;
	/// <summary>
	/// Start never assigns car, so it must be set in the inspector before a Car-kind vehicle
	/// enters.
	/// </summary>
	public CoolCarScript car;
	// Use this for initialization
	void Start () {
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		if(player !=null){
			goatCamera = player.GetComponent<MoveCamera3rdPerson>();
		}
		GameObject vc_object = GameObject.Find("VehicleController");
		if(vc_object!=null){
			vc = vc_object.GetComponent<VehicleController>();
		}
	}

	void OnTriggerEnter(Collider col){
		int layer = col.gameObject.layer;
		if (layer == 8) {
			goatCamera.goatInside = true;
		} else if (layer == 12) {
			vehicleType vType = col.gameObject.GetComponent<vehicleType> ();
			// Layer 12 objects without a vehicleType component are ignored.
			if (vType == null ) {
				return;
			}
			if (vType.type == vehicleType.VehicleKind.Car) {
				car.setInside (true);
			} else if (vType.type == vehicleType.VehicleKind.Catapult) {
				col.gameObject.GetComponent<Catapult>().setInside(true);
			} else if (vType.type == vehicleType.VehicleKind.Helicopter) {
				col.gameObject.GetComponent<HelicopterScript>().setInside(true);
			}
		}
	}
	
	/// <summary>
	/// Mirrors OnTriggerEnter with false, so each flag set on entry is cleared on exit.
	/// </summary>
	void OnTriggerExit(Collider col){
		int layer = col.gameObject.layer;
		if (layer == 8) {
			goatCamera.goatInside = false;
		} else if (layer == 12) {
			vehicleType vType = col.gameObject.GetComponent<vehicleType> ();
			if (vType == null ) {
				return;
			}
			if (vType.type == vehicleType.VehicleKind.Car) {
				car.setInside(false);
			} else if (vType.type == vehicleType.VehicleKind.Catapult) {
				col.gameObject.GetComponent<Catapult>().setInside(false);
			} else if (vType.type == vehicleType.VehicleKind.Helicopter) {
				col.gameObject.GetComponent<HelicopterScript>().setInside(false);
			}
		}
	}
}
