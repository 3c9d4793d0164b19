/*
 * Drives a rigidbody along the points of a FakeTweenPath. Start picks the path point nearest the
 * object and turns partly toward it. Each Update moves on to the next point once within 3 units,
 * steers toward the current target, and sets the rigidbody velocity to the forward vector times
 * speed with the vertical part removed.
 */
using UnityEngine;

public class CarFakeTween : MonoBehaviour {
	
	private Vector3 lookDirection ;
	
	public FakeTweenPath fakePath;
	private int fakePathPoint;
	public float speed;
	private Transform myTransform;
	public Vector3 goToPosition;
	public float turnSpeed = 4f;
	private Vector3 desiredVelocity;
	private Rigidbody myRigidbody;
	public float constantFollowFrequency = 0.2f;
	// Use this for initialization
	void Start () {
		myTransform = transform;
		myRigidbody = rigidbody;
		fakePathPoint = 0;
		// The path needs at least one point: with none, getNearestPoint returns -1 and getPoint
		// cannot index it.
		fakePathPoint = fakePath.getNearestPoint (myTransform.position);
		goToPosition = fakePath.getPoint (fakePathPoint);
		lookDirection = (goToPosition - myTransform.position).normalized;
		lookDirection.y=0;
		Quaternion targetRotation = Quaternion.LookRotation(lookDirection);
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRotation, turnSpeed*Time.deltaTime);
			
	}
	
	void checkIfTurnTime(){
		// Squared distance is compared with 3*3 = 9 to avoid a square root; 2 units away gives 4 <
		// 9, so the next point is chosen.
		if ((myTransform.position - goToPosition).sqrMagnitude < 3.0f*3.0f) {
			fakePathPoint = fakePath.getNextPoint (fakePathPoint);
			goToPosition = fakePath.getPoint (fakePathPoint);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		//calculate direction to point alpha
		checkIfTurnTime ();
		Moving ((goToPosition - myTransform.position).normalized, speed);
		desiredVelocity.y = 0;
		myRigidbody.velocity = desiredVelocity;
		
	}
	
	void Moving(Vector3 lookDirection, float desiredSpeed) {
		lookDirection.y = 0; 
		Quaternion targetRotation;	
		targetRotation = Quaternion.LookRotation(lookDirection);
		
		// Slerp by turnSpeed*deltaTime turns only a fraction of the way each frame, e.g. 4*0.02 =
		// 0.08 at 50 fps, so the heading eases toward the target.
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRotation, turnSpeed*Time.deltaTime);
		desiredVelocity = myTransform.forward * desiredSpeed;
		
	}
}
