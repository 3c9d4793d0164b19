/*
 * Snaps this object to target's position in each LateUpdate.
 */
using UnityEngine;

public class FollowPoint : MonoBehaviour {
	public Transform target;
	void LateUpdate(){
		transform.position = target.transform.position;
	}
}
