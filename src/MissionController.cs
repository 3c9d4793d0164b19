using UnityEngine;

/// <summary>
/// Mission mode: the level's goals are played in order, each asking for count objects of one name.
/// L&lt;LAST_LEVEL&gt;_PASSED holds how many goals are passed, so a new visit goes on from there.
/// </summary>
public class MissionController : MonoBehaviour {

	public string[] goalObjects;
	public int[] goalCounts;

	private string passedKey;
	private int currentGoal;
	private int collected;

	// Only switched on in mission mode, so this is what starts the timer.
	void Start () {
		passedKey = "L" + PlayerPrefs.GetInt("LAST_LEVEL") + "_PASSED";
		currentGoal = PlayerPrefs.GetInt(passedKey, 0);
		collected = 0;
		PointController.GetInstance().startMission();
	}

	/// <summary>
	/// Counts the object when it is what the goal in play asks for. Only counted objects get a
	/// label.
	/// </summary>
	public bool addObject (string type, int points, PointController.pointsCollect collectType) {
		if (currentGoal >= goalObjects.Length || type != goalObjects[currentGoal]) {
			return false;
		}
		collected++;
		if (collected >= goalCounts[currentGoal]) {
			currentGoal++;
			collected = 0;
			PlayerPrefs.SetInt(passedKey, currentGoal);
		}
		return true;
	}

	public void timeOver () {
		hideButton(true);
		PointController.GetInstance().pause();
	}

	public void hideButton (bool hide) {
		PointController.GetInstance().MissionButton.enabled = !hide;
	}
}
