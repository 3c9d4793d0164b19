/*
 * Awards points once, when this object has been moved away from where it started. checkMess polls
 * every second after a random first delay, which spreads the polls out, and compares squared
 * distance with messDistance. On a move it scores through PointController with the object's name
 * as label and stops polling; in free mode it stops without scoring. Collisions play the
 * material's sound.
 */
using UnityEngine;

public class Points : MonoBehaviour
{
	public int PointsForMess = 1;

	public PointController.materialType soundOnCollision;

	bool initialized = false;

	public float messDistance = 1;
	private float  messDistanceSqr = 1f;

	private Vector3 startPosition;
	private Quaternion startRotation;
	private Transform myTransform;

	void Start()
	{
		myTransform = transform;

		startPosition = myTransform.position;
		startRotation = myTransform.rotation;

		messDistanceSqr = messDistance * messDistance;
		InvokeRepeating("checkMess", Random.Range(0f, 1f), 1f);
	}

	void checkMess()
	{
		if ((startPosition - myTransform.position).sqrMagnitude > messDistanceSqr)
		{
			if (PointController.GetInstance().FreeMode)
			{
				CancelInvoke("checkMess");
				return;
			}

			startPosition = myTransform.position;
			PointController.GetInstance().addPoints(myTransform.name, PointsForMess);
			CancelInvoke("checkMess");
		}
	}

	void OnCollisionEnter()
	{
		playSound();
	}

	public void playSound()
	{
		PointController.GetInstance().playSound(soundOnCollision);
	}
}
