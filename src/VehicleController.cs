/*
 * Lets the player goat enter, drive and leave vehicles. A check that repeats once per second finds
 * the nearest live vehicle within DISTANCE_TO_ENTER and shows an enter button with that vehicle's
 * icon. enterVehicle switches between driving and walking: it hides or restores the goat, swaps
 * the cameras and the audio listener, and turns on the controls the vehicle type needs. Input is
 * forwarded through VehicleInterface to the vehicle at currentVehicle, which every method here
 * shares, so a search must have found a vehicle before entering or forwarding input.
 */
using UnityEngine;

public class VehicleController : MonoBehaviour {
	
	static float DISTANCE_TO_ENTER = 5.0f;
	
	/// <summary>
	/// Distances are compared squared; a range of 5 gives 25.
	/// </summary>
	private float SquareDistance;
	
	public Transform MainGoat;
	
	private VehicleInterface[] Vehicles;
	private PointController.pointsCollect type;
	
	private int VehicleQuota;
	
	private float distance;
	private float tempDistance;
	
	private bool inVehicle;
	
	public EasyButton EnterVehicle;
	public EasyJoystick MainJoystick;
	public EasyButton ShootButton;
	public EasyJoystick Throttle;
	
	public Collider gravityGun;
	private UISprite gravityGunSprite;

	public Texture2D HelicopterIcon;
	public Texture2D CarIcon;
	public Texture2D CatapultIcon;
	
	private bool foundVehicle;
	
	/// <summary>
	/// Stays -1 until the first search finds a vehicle, and afterwards keeps the last found index
	/// even when no vehicle is in range.
	/// </summary>
	private int currentVehicle;
	
	public Camera VehicleCamera;
	public Camera MainCamera;
	
	public Transform[] VehicleTransforms;
	
	private bool gravityGunAvailable;
	
	public AudioClip vehicleNotification;
	
	public bool goatInside;
	
	private bool raycastsAllowed;
	
	private Transform vehicleCameraTransform;
	private Transform vehicleCameraShortTransform;
	private Transform vehicleLookAt;
	private Transform vehicleCameraDesiredTransform;
	
	private RaycastHit hit;
	public LayerMask mask;
	private float distanceRay = 3.0f;
	
	private Attack attack;
	
	private PointController.pointsCollect lastVehicleType;

	public float CarCameraHeight = 5;
	public float CarCameraDistance = 10;
	private CamSmoothFollow smoothCamera;
	
	public Transform AudioListenerObject;
	
	void Start()
	{
		SquareDistance = DISTANCE_TO_ENTER*DISTANCE_TO_ENTER;
		InvokeRepeating("measureGoatDistance", 0.95f, 1.0f);
		
		distance = SquareDistance + 1;
		tempDistance = distance;
		
		foundVehicle = false;
		
		VehicleQuota = VehicleTransforms.Length;
		Vehicles = new VehicleInterface[VehicleTransforms.Length];
		for (int i = 0; i < VehicleQuota; i++)
		{
			// Every transform must carry a component that implements VehicleInterface, because
			// later loops call these entries directly.
			Vehicles[i] = VehicleTransforms[i].GetComponent(typeof(VehicleInterface)) as VehicleInterface;
		}
		
		inVehicle = false;
		
		VehicleCamera.enabled = false;
		
		MainJoystick.enabled = false;
		ShootButton.enabled = false;
		Throttle.enabled = false;
		
		EnterVehicle.enabled = false;
		
		currentVehicle = -1;
		
		// Raycasts are allowed for any stored quality except NEW_LOW, which is also the default
		// when nothing is stored.
		string quality = "NEW_LOW";
		if (PlayerPrefs.HasKey("QUALITY")) {
			quality = PlayerPrefs.GetString("QUALITY");
		}
		if (quality == "NEW_LOW") {
			raycastsAllowed = false;	
		}
		else {
			raycastsAllowed = true;
		}
		
		attack = MainGoat.GetComponent<Attack>();
		
		lastVehicleType = PointController.pointsCollect.normal;
		
		smoothCamera = VehicleCamera.GetComponent<CamSmoothFollow>();
		smoothCamera.height = CarCameraHeight;
		smoothCamera.distance = CarCameraDistance;
		// With height 5 and distance 10 this gives sqrt(5*5 + 10*10) ≈ 11.2.
		smoothCamera.raycastDistance = Mathf.Sqrt(CarCameraHeight*CarCameraHeight+CarCameraDistance*CarCameraDistance);
	}
	
	void measureGoatDistance()
	{
		// The button is hidden while driving, when the goat has taken LIFE or more hits, or while
		// the gravity gun holds something; during a revive the button keeps whatever state it had.
		if (inVehicle) {
			EnterVehicle.enabled = false;
			return;
		}
		
		if (attack.hit >= attack.LIFE) {
			EnterVehicle.enabled = false;
			return;
		}
		
		if (attack.gravityGun.heldObject) {
			EnterVehicle.enabled = false;
			return;
		}
		
		if (PointController.GetInstance().revive.enabled) {
			return;
		}
		
		// The search starts just above the squared range, so only vehicles within range can be
		// chosen.
		distance = SquareDistance + 1;
		tempDistance = distance;
		
		foundVehicle = false;
		for (int i = 0; i < VehicleQuota; i++) {
			if (!Vehicles[i].isDead()) {
			
			tempDistance = (MainGoat.position - 
				Vehicles[i].getPosition().position).sqrMagnitude;
			
			
			// Because the test uses <=, a later vehicle at the same distance replaces an earlier
			// one; with two vehicles both at squared distance 9 inside a range of 25, the second
			// is chosen.
			if (tempDistance <= SquareDistance && tempDistance <= distance) {
				distance = tempDistance;
				currentVehicle = i;
				foundVehicle = true;
			}
			
			}
		}
		
		if (foundVehicle) {
			switch (Vehicles[currentVehicle].getType()) {
			case PointController.pointsCollect.car:
				EnterVehicle.enabled = true;
				EnterVehicle.ActiveTexture = CarIcon;
				EnterVehicle.NormalTexture = CarIcon;
				break;
			case PointController.pointsCollect.helicopter:
				EnterVehicle.enabled = true;
				EnterVehicle.ActiveTexture = HelicopterIcon;
				EnterVehicle.NormalTexture = HelicopterIcon;
				break;
			case PointController.pointsCollect.catapult:
				EnterVehicle.enabled = true;
				EnterVehicle.ActiveTexture = CatapultIcon;
				EnterVehicle.NormalTexture = CatapultIcon;
				break;
			case PointController.pointsCollect.normal:
				EnterVehicle.enabled = false;
				break;
			}
			
			// The notification sounds only when the nearest vehicle's type differs from the last
			// one announced, not on every check.
			if (lastVehicleType != Vehicles[currentVehicle].getType()) {
				lastVehicleType = Vehicles[currentVehicle].getType();
				NGUITools.PlaySound(vehicleNotification);
			}
		}
		else {
			EnterVehicle.enabled = false;
			
			distance = DISTANCE_TO_ENTER + 1;
			tempDistance = distance;
		}
	}
	
	/// <summary>
	/// Returns true only when controls were turned on for a vehicle being driven; disabling always
	/// returns false and lets the gravity gun pick up again.
	/// </summary>
	public bool enableJoystick(bool enable)
	{
		if (!enable) {
			MainJoystick.enabled = false;
			ShootButton.enabled = false;
			Throttle.enabled = false;
			
			EnterVehicle.enabled = false;

			if (attack != null) {
				attack.gravityGun.pickUpIfAvailable();
			}
			
			return false;
		}
		
		if (inVehicle) {
			EnterVehicle.enabled = true;
			
			MainJoystick.enabled = true;
			
			attack.gravityGun.hide(true);
			
			switch (Vehicles[currentVehicle].getType()) {
			case PointController.pointsCollect.car:
				break;
			case PointController.pointsCollect.helicopter:
				Throttle.enabled = true;
				break;
			case PointController.pointsCollect.catapult:
				ShootButton.enabled = true;
				break;
			}
			
			return true;
		}
		
		return false;
	}
	
	public void enterVehicle()
	{
		// One call both enters and leaves, depending on the current state, so each call flips it.
		inVehicle = !inVehicle;
		
		if (inVehicle) {
			// The proximity search is stopped while driving and restarted with the same 0.95 s
			// delay on leaving.
			CancelInvoke("measureGoatDistance");
			
			Vehicles[currentVehicle].enterObject();
			enableControll(true);
			
			smoothCamera.raycastEnabled = true;
		}
		else {
			InvokeRepeating("measureGoatDistance", 0.95f, 1.0f);
			
			Vehicles[currentVehicle].exitObject();
			enableControll(false);
			
			smoothCamera.raycastEnabled = false;
		}
	}
	
	private void enableControll(bool enable)
	{
		if (!enable) {
			// The goat reappears one unit above the vehicle with any leftover velocity cleared and
			// gravity back on.
			MainGoat.position = Vehicles[currentVehicle].getPosition().position + Vector3.up;
			MainGoat.rigidbody.velocity = Vector3.zero;
			MainGoat.rigidbody.useGravity = true;
			MainJoystick.enabled = false;
			ShootButton.enabled = false;
			Throttle.enabled = false;
			
			MainCamera.enabled = true;
			AudioListenerObject.parent = MainCamera.transform;
			AudioListenerObject.localPosition = Vector3.zero;
			VehicleCamera.enabled = false;
			
			attack.gravityGun.pickUpIfAvailable();

			PointController.GetInstance().hideJoystick(false);
		}
		else {
			// The goat is parked far below with gravity off while it is hidden inside.
			MainGoat.transform.position = new Vector3(0, -68, 0);
			MainGoat.rigidbody.useGravity = false;
			MainJoystick.enabled = true;
			
			MainCamera.enabled = false;
			VehicleCamera.enabled = true;
			AudioListenerObject.parent = VehicleCamera.transform;
			AudioListenerObject.localPosition = Vector3.zero;
			
			goatInside = true;
			
			// Cars set up their own follow camera in ride, so only other types get the camera
			// parented to the vehicle and aimed at its look point.
			if (Vehicles[currentVehicle].getType() != PointController.pointsCollect.car) {
				vehicleCameraTransform = VehicleCamera.transform;
				
				vehicleCameraTransform.position = Vehicles[currentVehicle].getCameraPosition();
				vehicleCameraTransform.parent = Vehicles[currentVehicle].getPosition();
				vehicleCameraTransform.LookAt(Vehicles[currentVehicle].getLookPosition());
				
				vehicleCameraShortTransform = Vehicles[currentVehicle].getShort();
				
				vehicleLookAt = Vehicles[currentVehicle].getLook();
				
				vehicleCameraDesiredTransform = Vehicles[currentVehicle].getCamera();
				
				// The distance from the look point to the desired camera point.
				distanceRay = (vehicleCameraDesiredTransform.position - vehicleLookAt.position).magnitude;
			}
			
			PointController.GetInstance().hideJoystick(true);
			
			EnterVehicle.enabled = true;
			
			switch (Vehicles[currentVehicle].getType()) {
			case PointController.pointsCollect.car:
				break;
			case PointController.pointsCollect.helicopter:
				Throttle.enabled = true;
				break;
			case PointController.pointsCollect.catapult:
				ShootButton.enabled = true;
				break;
			}
			
			attack.gravityGun.hide(true);
		}
	}
	
	public void switchToNormalCamera()
	{
		MainJoystick.enabled = false;
		ShootButton.enabled = false;
		Throttle.enabled = false;
		
		EnterVehicle.enabled = false;
			
		VehicleCamera.enabled = false;
		MainCamera.enabled = true;
		
		inVehicle = false;
		
		// The longer 5 s delay keeps the enter button hidden for a while after switching back.
		distance = DISTANCE_TO_ENTER + 1;
		tempDistance = distance;
		
		EnterVehicle.enabled = false;
		CancelInvoke("measureGoatDistance");
		InvokeRepeating("measureGoatDistance", 5.0f, 1.0f);
	}
	
	public void destroyObject()
	{
		// Leaving first restores the goat and the main camera; the button is then hidden either
		// way.
		if (inVehicle) {
			enterVehicle();	
		}
		EnterVehicle.enabled = false;
	}
	
	public void controllMainJoystick(Vector2 move)
	{
		// Sends input to the last found vehicle, so currentVehicle must not be -1 here.
		Vehicles[currentVehicle].controllVehicleMain(move);
	}
	
	public void controllThrottle(Vector2 move)
	{
		Vehicles[currentVehicle].controllVehicleThrottle(move);
	}
	
	public void shoot()
	{
		Vehicles[currentVehicle].shoot();
	}
}
