/*
 * Holds one flag, isInside, which callers set through setInside.
 */
using UnityEngine;

public class Catapult : MonoBehaviour {

	public bool isInside;

	public void setInside (bool isIn) {
		isInside = isIn;
	}
}
