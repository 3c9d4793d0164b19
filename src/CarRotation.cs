/*
 * Keeps this object on followTransform's position and eases its rotation toward the direction the
 * followed object moved since the last physics step.
 */
using UnityEngine;

public class CarRotation : MonoBehaviour {
	
	private Vector3 prev_position;
	private Vector3 tempDirection;
	public Transform followTransform;
	private Transform myTransform;
	
	public float smoothRotation = 10.0f;
	// Use this for initialization
	void Start () {
		myTransform = transform;
		prev_position = followTransform.position;
	}
	
	void FixedUpdate () {
		myTransform.position = followTransform.position;
		tempDirection = followTransform.position - prev_position;
		
		// A zero step gives LookRotation no direction, so the rotation is kept while the target
		// stands still.
		if (tempDirection != Vector3.zero) {
			Quaternion targetRotation = Quaternion.LookRotation(tempDirection, Vector3.up);
			myTransform.rotation = Quaternion.Lerp(myTransform.rotation, targetRotation, smoothRotation*Time.deltaTime);
		}
		prev_position = followTransform.position;
	}
}
