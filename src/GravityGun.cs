using UnityEngine;

public class GravityGun : MonoBehaviour {

	public bool available;
	// The object the gun holds, none at first.
	public GameObject heldObject;

	public void hide (bool hide) {
		gameObject.SetActive(!hide);
	}

	public void pickUpIfAvailable () {
		if (available) {
			hide(false);
		}
	}
}
