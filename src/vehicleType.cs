/*
 * Marks an object with a vehicle kind that is set in the editor.
 */
using UnityEngine;

public class vehicleType : MonoBehaviour {
	public enum VehicleKind
	{
		Car,
		Helicopter,
		Catapult
	}
	
	public VehicleKind type;
	
}
