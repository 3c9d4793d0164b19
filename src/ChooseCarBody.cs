/*
 * Shows one of several car looks on a shared car object and switches its physics along with it.
 * Start hides every look and disables the body colliders. EnterCar records the chosen type, makes
 * the rigidbody non-kinematic, enables the two colliders and turns on the matching renderers.
 * ExitCar undoes that for the recorded type, so EnterCar must come before ExitCar: ExitCar hides
 * only the look stored by the last EnterCar.
 */
using UnityEngine;

public class ChooseCarBody : MonoBehaviour {
	public enum CarBodyType
	{
		Jeep,
		white,
		red,
		blue,
		grey,
		black,
		ambulance,
		police,
		ogor
	}
	
	/// <summary>
	/// Start, EnterCar and ExitCar touch three body renderers here and four wheel renderers in
	/// JeepWheels, so each array needs at least that many entries.
	/// </summary>
	public Renderer[] JeepBody;
	public Renderer[] JeepWheels;

	public CarBodyType type;
	
	/// <summary>
	/// Only the first two colliders are ever switched, so the array needs at least two.
	/// </summary>
	public Collider[] BodyColliders;
	
	private Rigidbody _rigidbody;
	
	public Renderer WhiteBody;
	public Renderer RedBody;
	public Renderer BlueBody;
	public Renderer BlackBody;
	public Renderer GreyBody;
	public Renderer AmbulanceBody;
	public Renderer PoliceBody;
	public Renderer OgorBody;
	
	// Use this for initialization
	void Start () {
		// Cached for EnterCar and ExitCar, which switch isKinematic on it.
		_rigidbody = this.rigidbody;
		
		for (int i = 0; i < 2; i++) {
			BodyColliders[i].enabled = false;
		}
		for (int i = 0; i < 3; i++) {
			JeepBody[i].enabled = false;
		}
		for (int i = 0; i < 4; i++) {
			JeepWheels[i].enabled = false;
		}
		
		// EnterCar and ExitCar use the renderer of the chosen type with no null check, so any type
		// that is actually used must have its renderer assigned.
		if (WhiteBody != null) {
			WhiteBody.enabled = false;
		}
		if (RedBody != null) {
			RedBody.enabled = false;
		}
		if (BlueBody != null) {
			BlueBody.enabled = false;
		}
		if (BlackBody != null) {
			BlackBody.enabled = false;
		}
		if (GreyBody != null) {
			GreyBody.enabled = false;
		}
		
		if (AmbulanceBody != null) {
			AmbulanceBody.enabled = false;
		}
		if (PoliceBody != null) {
			PoliceBody.enabled = false;
		}
		if (OgorBody != null) {
			OgorBody.enabled = false;
		}
	}
	
	public void EnterCar(CarBodyType type)
	{
		// Stored so that ExitCar later hides the same look that is shown here.
		this.type = type;
		
		// A non-kinematic body lets physics move the car while it is driven; ExitCar makes it
		// kinematic again.
		_rigidbody.isKinematic = false;
		for (int i = 0; i < 2; i++) {
			BodyColliders[i].enabled = true;
		}
		
		switch (type) {
		case CarBodyType.Jeep:
			for (int i = 0; i < 3; i++) {
				JeepBody[i].enabled = true;
			}
			for (int i = 0; i < 4; i++) {
				JeepWheels[i].enabled = true;
			}
			break;
		case CarBodyType.white:
			WhiteBody.enabled = true;
			break;
		case CarBodyType.red:
			RedBody.enabled = true;
			break;
		case CarBodyType.blue:
			BlueBody.enabled = true;
			break;
		case CarBodyType.black:
			BlackBody.enabled = true;
			break;
		case CarBodyType.grey:
			GreyBody.enabled = true;
			break;
		case CarBodyType.ambulance:
			AmbulanceBody.enabled = true;
			break;
		case CarBodyType.police:
			PoliceBody.enabled = true;
			break;
		case CarBodyType.ogor:
			OgorBody.enabled = true;
			break;
		}
	}
	
	public void ExitCar()
	{
		_rigidbody.isKinematic = true;
		for (int i = 0; i < 2; i++) {
			BodyColliders[i].enabled = false;
		}
		
		switch (type) {
		case CarBodyType.Jeep:
			for (int i = 0; i < 3; i++) {
				JeepBody[i].enabled = false;
			}
			for (int i = 0; i < 4; i++) {
				JeepWheels[i].enabled = false;
			}
			break;
		case CarBodyType.white:
			WhiteBody.enabled = false;
			break;
		case CarBodyType.red:
			RedBody.enabled = false;
			break;
		case CarBodyType.blue:
			BlueBody.enabled = false;
			break;
		case CarBodyType.black:
			BlackBody.enabled = false;
			break;
		case CarBodyType.grey:
			GreyBody.enabled = false;
			break;
		case CarBodyType.ambulance:
			AmbulanceBody.enabled = false;
			break;
		case CarBodyType.police:
			PoliceBody.enabled = false;
			break;
		case CarBodyType.ogor:
			OgorBody.enabled = false;
			break;
		}
	}
}
