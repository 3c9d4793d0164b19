/*
 * Flings whatever enters this trigger away from this object, using the horizontal offset times
 * power with a fixed upward speed of 2. The Player dies through its Attack component and the
 * revive control is enabled, layer 10 humans become ragdolls, and any other rigidbody just gets
 * the new velocity.
 */
using UnityEngine;

public class CartweenCollision : MonoBehaviour {

	
	public Vector3 selfPosition;
	public Vector3 goatPosition;
	public Vector3 direction;
	private static float power = 20f;

	private float collisionTime =0;

	void Start () {
		collisionTime = 0;
		selfPosition = transform.position;
	}
	
	void OnTriggerEnter(Collider collision) {
		// Only a Player hit sets collisionTime, so after one, every contact is ignored for 10
		// seconds, while humans and other bodies never start this wait.
		if(collisionTime ==0 || Time.time - collisionTime > 10){
			if (collision.gameObject.tag == "Player") {
				Attack attack = collision.gameObject.GetComponent<Attack>();
				goatPosition = collision.gameObject.transform.position;

				// The offset is not normalized, so the push grows with distance: 1.5 units away
				// gives a speed of 30.
				direction = (goatPosition - transform.position)*power;
				attack.die ();
				attack.setVelocityAll (new Vector3(direction.x, 2f, direction.z));
				collisionTime = Time.time;
				PointController.GetInstance ().revive.enabled = true;
			}else if (collision.gameObject.layer == 10) {
				HumanScript human = collision.gameObject.GetComponent<HumanScript>();
				if(human == null ){
					return;
				}
				goatPosition = collision.gameObject.transform.position;
				direction = (goatPosition - transform.position)*power;
				
				human.makeRagdoll();
				human.setVelocityAll(new Vector3(direction.x, 2f, direction.z));
			}else{
				goatPosition = collision.gameObject.transform.position;
				
				direction = (goatPosition - transform.position)*power;
				if(collision.rigidbody!=null){
					collision.rigidbody.velocity = new Vector3(direction.x, 2f, direction.z);
				}
			}
		}

	}
}
