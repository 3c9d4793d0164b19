/*
 * Keeps the camera at its starting offset from target, swinging it with damping toward the
 * target's yaw and facing the target.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {
	
	
	public GameObject target;
	public float damping;
	private Vector3 offset;
	
	void Start () {
		offset = target.transform.position - transform.position;
		
	}
	
	void LateUpdate () {
		float currentAngle = transform.eulerAngles.y;
		float desiredAngle = target.transform.eulerAngles.y;
		// LerpAngle takes the shorter way, so 350° to 10° turns through 0°.
		float angle = Mathf.LerpAngle(currentAngle, desiredAngle, Time.deltaTime * damping);
		
		Quaternion rotation = Quaternion.Euler(0, angle, 0);
		transform.position = target.transform.position - (rotation * offset);
		transform.LookAt(target.transform);
	}
}
