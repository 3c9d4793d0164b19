/*
 * Every 2 seconds after a random 3 to 5 second delay, switches to the idle1 animation once
 * opponent_fighter's collider is disabled.
 */
using UnityEngine;

public class Fight : MonoBehaviour {


	public BoxCollider opponent_fighter;
	private string NORMAL_ANIMATION_NAME;
	void Start () {
		NORMAL_ANIMATION_NAME = "idle1";
		InvokeRepeating ("checkIfDead", Random.Range (3f, 5f), 2f);
	}

	void checkIfDead(){
			if(!opponent_fighter.enabled){
				animation.clip = animation.GetClip(NORMAL_ANIMATION_NAME);
				animation.Play ();
			}
	}
}
