using UnityEngine;

/// <summary>
/// Vehicle camera. Eases to distance behind and height above its target and looks at it.
/// </summary>
public class CamSmoothFollow : MonoBehaviour {

	public Transform target;
	public float height = 5;
	public float distance = 10;
	public float damping = 3;
	public float raycastDistance;
	public bool raycastEnabled;

	void LateUpdate () {
		if (target == null) {
			return;
		}
		Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
		float step = damping * Time.deltaTime;
		if (step > 1) {
			step = 1;
		}
		transform.position = transform.position + (wanted - transform.position) * step;
		transform.LookAt(target);
	}
}
