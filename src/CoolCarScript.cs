/*
 * Drives a car for the vehicle controller by swapping this placeholder object with a separate
 * drivable car object. On entry the car takes the placeholder's pose, and the placeholder is
 * parked far below as kinematic while ChooseCarBody shows the chosen look. On exit the placeholder
 * takes back the car's pose and velocity, and the car is parked instead. Each frame the engine
 * pitch follows an RPM estimate built from the car's speed and the current gear.
 */
using UnityEngine;
using System.Collections;

public class CoolCarScript : MonoBehaviour, VehicleInterface {

	private int LIFE = 5;
	
	public VehicleController VC;
	
	public SkinnedMeshRenderer GoatDriver;
	
	private bool inCar;
	private int dmg;
	
	private float lastClick;
	
	public AudioClip startEngine;
	
	/// <summary>
	/// Index into GearRatio, starting at the first gear, so GearRatio needs at least one entry.
	/// </summary>
	private int CurrentGear = 0;
	private float EngineRPM = 0.0f;
	private float MaxEngineRPM = 3000.0f;
	private float MinEngineRPM = 1000.0f;
	
	public float[] GearRatio;
	
	public AudioClip carExplosion;
	
	public Transform CameraPosition;
	public Transform LookPosition;
	public Transform ShortPosition;
	
	public bool isInside;
	
	public CamSmoothFollow cameraFollow;
	public CarControl carControll;
	
	public Transform COM;
	public Transform CoolCar;
	private ChooseCarBody CarBody;
	private Rigidbody coolCarRigidbody;
	
	public ChooseCarBody.CarBodyType CarBodyType;
	
	// Use this for initialization
	void Start () {
		if (GoatDriver != null) {
			GoatDriver.gameObject.SetActive(false);
		}
		
		inCar = false;
		lastClick = Time.time;
		audio.mute = true;
		// CoolCar must carry a ChooseCarBody and a rigidbody, because ride, exitRide and Update
		// all use them.
		CarBody = CoolCar.GetComponent<ChooseCarBody>();
		coolCarRigidbody = CoolCar.rigidbody;
	}
	
	public void ride()
	{
		if (GoatDriver != null) {
			GoatDriver.gameObject.SetActive(true);
		}
		
		PointController.GetInstance().ride(PointController.pointsCollect.car);
		
		cameraFollow.enabled = true;
		cameraFollow.target = COM;
		
		carControll.enabled = true;

		CoolCar.transform.position = transform.position;
		CoolCar.transform.rotation = transform.rotation;

		// The placeholder is moved far below and made kinematic, so it stays put while the car is
		// driven.
		transform.position = new Vector3(0, -500, 0);
		transform.rigidbody.isKinematic = true;
		
		CarBody.EnterCar(CarBodyType);
	}
	
	public void exitRide()
	{
		if (GoatDriver != null) {
			GoatDriver.gameObject.SetActive(false);
		}
		
		carControll.enabled = false;
		
		rigidbody.isKinematic = false;
		// The car's velocity is handed over, so the placeholder keeps moving the way the car was
		// moving when the player left.
		rigidbody.velocity = CoolCar.rigidbody.velocity;
		
		PointController.GetInstance().exitRide();
		
		cameraFollow.enabled = false;
		
		transform.position = CoolCar.transform.position;
		transform.rotation = CoolCar.transform.rotation;
		
		CoolCar.transform.position = new Vector3(0, -500, 0);
		
		CarBody.ExitCar();
	}
	
	private IEnumerator startEngineNow () {
		yield return new WaitForSeconds(1);
		// The one-second wait lets the startEngine clip play first; the check skips the engine
		// loop if the player left in the meantime.
		if (inCar) {
			audio.Play();
			audio.mute = false;
		}
	}
	
	void Update () {
		// Example: at speed 10 with a gear ratio of 150, the estimate is 1500 RPM.
		EngineRPM = coolCarRigidbody.velocity.magnitude * GearRatio[CurrentGear];
		ShiftGears();
		// Pitch is 1 at rest and grows with RPM/MaxEngineRPM, so 1500 RPM gives 1.5; from 3000 RPM
		// up it is held at 2.
		audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1f;
		if (audio.pitch > 2f) {
			audio.pitch = 2f;
		}
	}
	
	/// <summary>
	/// Picks the lowest gear whose estimate stays under MaxEngineRPM, or the highest gear whose
	/// estimate is above MinEngineRPM. If no gear qualifies, the current gear stays. The estimate
	/// is EngineRPM's, speed times the gear's ratio.
	/// </summary>
	void ShiftGears() {
	    int AppropriateGear = CurrentGear;
	    if (EngineRPM >= MaxEngineRPM) {
		for (int i = 0; i < GearRatio.Length; i ++) {
		    if (coolCarRigidbody.velocity.magnitude * GearRatio[i] < MaxEngineRPM) {
			AppropriateGear = i;
			break;
		    }
		}
	     	CurrentGear = AppropriateGear;
	     }

	    if (EngineRPM <= MinEngineRPM) {
		for (int j = GearRatio.Length-1; j >= 0; j --) {
		    if (coolCarRigidbody.velocity.magnitude * GearRatio[j] > MinEngineRPM) {
			AppropriateGear = j;
			break;
		    }
		}
		CurrentGear = AppropriateGear;
	     }
	}

	public void killObject()
	{
		dmg = LIFE;
		exitObject();
	}

	// VehicleInterface
	public void enterObject()
	{
		// ride puts the car in place before the engine sound starts.
		ride();
		
		NGUITools.PlaySound(startEngine);
		StartCoroutine(startEngineNow());
		
		// Set after the coroutine starts, but the coroutine reads it only after one second, so it
		// sees true.
		inCar = true;
	}
	public void exitObject()
	{
		// Stops and mutes the looping engine sound before the car is parked.
		audio.Stop();
		audio.mute = true;
		
		exitRide();
		
		inCar = false;
	}
	public void controllVehicleMain(Vector2 mainJoystick)
	{
		carControll.controllVehicleMain(mainJoystick);	
	}
	public void controllVehicleThrottle(Vector2 throttle)
	{
	}

	public Vector3 getCameraPosition()
	{
		return CameraPosition.position;
	}

	public Vector3 getLookPosition()
	{
		return LookPosition.position;
	}

	public Vector3 getShortPosition()
	{
		return ShortPosition.position;
	}

	public Transform getCamera()
	{
		return CameraPosition;
	}

	public Transform getLook()
	{
		return LookPosition;
	}

	public Transform getShort()
	{
		return ShortPosition;
	}

	public bool getInside()
	{
		return isInside;
	}

	public void setInside(bool isIn)
	{
		isInside = isIn;
	}
	
	public void shoot()
	{
	}

	public Transform getPosition()
	{
		return transform;
	}

	public bool isDead()
	{
		return false;
	}
	
	public PointController.pointsCollect getType()
	{
		return PointController.pointsCollect.car;
	}
}
