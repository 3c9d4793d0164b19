/*
 * Makes an object a pickup: a collision or trigger contact reports its name to PointController
 * with 0 points, plays its material sound unless NO_SOUND is set, may destroy the object and, with
 * customMethod, sends the message named functionName.
 */
using UnityEngine;

[AddComponentMenu("Game System/Collectibles")]
public class Collectibles : MonoBehaviour {

	public bool destroyOnTouch = true;
	public bool singleTouch = true;
	public PointController.materialType soundOnCollision;
	public bool NO_SOUND;
	public bool customMethod;
	public GameObject target;
	public string functionName;
	public bool includeChildren;
	private bool collected;
	public int money;

	void processCollision () 
	{
		// With singleTouch, the collected flag drops later contacts; without it every contact
		// scores again.
		if (singleTouch && collected) return;
		collected = true;

		PointController.GetInstance ().addPoints (transform.name, 0);
		if(!NO_SOUND){
			PointController.GetInstance ().playSound (soundOnCollision);
		}
		// Unity delays Destroy to the end of the frame, so Send below still runs.
		if (destroyOnTouch) GameObject.Destroy (gameObject);
		
		if (customMethod) Send();
	}
	void OnCollisionEnter(){
		processCollision ();
	}
	void OnTriggerEnter () 
	{
		processCollision ();
	}
	
	void Send () 
	{
		if (string.IsNullOrEmpty(functionName)) return;
		
		// Without a target, the message goes to this object itself.
		if (target == null) target = gameObject;
		
		if (includeChildren)
		{
			Transform[] transforms = target.GetComponentsInChildren<Transform>();
			
			for (int i = 0, imax = transforms.Length; i < imax; ++i)
			{
				Transform t = transforms[i];
				// DontRequireReceiver lets objects lacking that method ignore it; the pickup
				// passes itself as the argument.
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
		else target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
	
}
