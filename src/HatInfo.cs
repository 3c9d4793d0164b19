using UnityEngine;

/// <summary>
/// A hat for sale. Its state is -1 not owned, 0 owned, 1 equipped, saved under HAT_ and its name.
/// </summary>
public class HatInfo : MonoBehaviour {

	public int HatPrice_GEMS;

	private int state;
	private bool loaded;

	public int getState () {
		if (!loaded) {
			state = PlayerPrefs.GetInt("HAT_" + name, -1);
			loaded = true;
		}
		return state;
	}

	public void setState (int newState) {
		state = newState;
		loaded = true;
	}

	public void saveState () {
		PlayerPrefs.SetInt("HAT_" + name, state);
	}
}
