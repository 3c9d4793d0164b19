using UnityEngine;

public class MoveCamera3rdPerson : MonoBehaviour {

	// Set by CameraTrigger while the goat is inside one of its volumes.
	public bool goatInside;
}
