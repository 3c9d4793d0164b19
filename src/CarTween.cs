/*
 * Moves the object along the named iTween path at a linear pace, lap_time seconds per lap, and
 * restarts on completion so it loops.
 */
using UnityEngine;

public class CarTween : MonoBehaviour {

	public string car_path;
	public int lap_time;
	
	// Use this for initialization
	void Start () {
		iTween.Init (gameObject);
		this.restartMove ();
	}
	
	void restartMove()
	{
		iTween.MoveTo( gameObject, iTween.Hash ("path", iTweenPath.GetPath(car_path), "time", lap_time, "oncomplete", "restartMove", "easetype", iTween.EaseType.linear));
	}
}
