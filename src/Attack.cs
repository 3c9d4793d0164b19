using UnityEngine;

/// <summary>
/// The goat's health. The goat is dead once hit reaches LIFE.
/// </summary>
public class Attack : MonoBehaviour {

	public int hit;
	public int LIFE = 3;
	public GravityGun gravityGun;

	public void die () {
		hit = LIFE;
	}

	public void setVelocityAll (Vector3 velocity) {
		foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>()) {
			body.velocity = velocity;
		}
	}
}
