using UnityEngine;

/// <summary>
/// A person on layer 10. Once hit it stops animating, turns off its collider and falls as a ragdoll.
/// </summary>
public class HumanScript : MonoBehaviour {

	public void makeRagdoll () {
		animation.enabled = false;
		collider.enabled = false;
		foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>()) {
			body.isKinematic = false;
		}
	}

	public void setVelocityAll (Vector3 velocity) {
		foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>()) {
			body.velocity = velocity;
		}
	}
}
