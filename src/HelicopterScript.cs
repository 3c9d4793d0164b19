/*
 * Flies a helicopter for the vehicle controller. Entering spins the rotors up and unmutes the
 * engine one second after a start sound. The throttle stick pushes the body along its forward axis
 * and speeds up the main rotor, whose speed also sets the sound pitch each frame. killObject works
 * only while dmg is 0: it plays an explosion, frees the rigidbody constraints and leaves the
 * vehicle, and from then on isDead reports true.
 */
using UnityEngine;
using System.Collections;

public class HelicopterScript : MonoBehaviour, VehicleInterface {
	
	public Rigidbody Helicopter;
	
	private int dmg;
	
	private float lastClick;
	
	public AudioClip startEngine;
	
	public Transform BigRotor;
	public Transform BackRotot;
	
	private float throttleSpeed;
	private float rotationSpeed;
	
	public AudioClip helicopterExplosion;
	private bool soundOn;

	public Transform CameraPosition;
	public Transform LookPosition;
	public Transform ShortPosition;
	
	public bool isInside;

	// Use this for initialization
	void Start () {
		soundOn = PointController.GetInstance().SoundOn;
		lastClick = Time.time;
		audio.mute = true;
		dmg = 0;
	}
	
	void Update()
	{
		BigRotor.Rotate(new Vector3(0, 0, throttleSpeed) * Time.deltaTime);
		BackRotot.Rotate(new Vector3(0, 0, rotationSpeed) * Time.deltaTime);
		
		if (soundOn) {
			// Pitch follows the main rotor speed: 1000 on entry gives 1.0, and 2000 at full
			// throttle gives 1.5.
			audio.pitch = 0.5f + (throttleSpeed/2000);
		}
	}
	
	private IEnumerator runEngine () {
		yield return new WaitForSeconds(1);
		
		// soundOn is read again on each enter and exit, so a sound setting changed in between
		// takes effect.
		if (soundOn) {
			audio.mute = false;
		}
	}
	
	public void killObject()
	{
		if (dmg == 0) {
			NGUITools.PlaySound(helicopterExplosion);
			// With the constraints removed, the wreck can tumble freely under physics.
			rigidbody.constraints = RigidbodyConstraints.None;
			
			PointController.GetInstance().showText("boom!");
			dmg = 1;
			exitObject();
		}
	}

	public void enterObject()
	{
		soundOn = PointController.GetInstance().SoundOn;
		
		lastClick = Time.time;
		PointController.GetInstance().ride(PointController.pointsCollect.helicopter);
		
		NGUITools.PlaySound(startEngine);
		StartCoroutine(runEngine());

		throttleSpeed = 1000;
	}
	
	public void exitObject()
	{
		soundOn = PointController.GetInstance().SoundOn;
		
		lastClick = Time.time;
		PointController.GetInstance().exitRide();
		
		audio.mute = true;
		
		throttleSpeed = 0;
		rotationSpeed = 0;
	}

	public void controllVehicleMain(Vector2 mainJoystick)
	{
		// Stick x turns the helicopter around world up, and stick y pitches it around its own right
		// axis.
		transform.Rotate(Vector3.up, (mainJoystick.x / 3), Space.World);
		transform.Rotate(Vector3.right, (mainJoystick.y / 8), Space.Self);
	}

	public void controllVehicleThrottle(Vector2 throttle)
	{
		// The impulse is scaled by deltaTime and by stick y, so a negative y pushes the helicopter
		// along its backward direction.
		Helicopter.AddForce(Helicopter.transform.forward * 10000 * Time.deltaTime * throttle.y, ForceMode.Impulse);

		// Stick y of 0 gives 1000 and stick y of 1 or -1 gives 2000, so the rotor never drops
		// below its idle speed while the throttle is used.
		throttleSpeed = ((Mathf.Abs(throttle.y) + 1.0f) * 1000.0f);
		rotationSpeed = 1000;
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
		if (dmg == 0) {
			return false;
		}
		
		return true;
	}
	
	public PointController.pointsCollect getType()
	{
		return PointController.pointsCollect.helicopter;
	}
}
