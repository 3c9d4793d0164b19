using UnityEngine;

public class HelicopterCollision : MonoBehaviour {

	public VehicleController VC;

	/// <summary>
	/// Hitting anything tagged "indestructible" wrecks the helicopter and ejects the player.
	/// Untagged bodies that are hit get pushed away from the helicopter.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{	
		if (col.transform.tag == "indestructible") {
			transform.gameObject.GetComponent<HelicopterScript>().killObject();
			VC.destroyObject();
		}
		else if (col.transform.tag == "Untagged" && col.rigidbody != null) {
			col.rigidbody.AddExplosionForce(50000, transform.position, 0);
		}
	}
	
	public void destroyObject()
	{
		transform.gameObject.GetComponent<HelicopterScript>().killObject();
		VC.destroyObject();
	}
}
