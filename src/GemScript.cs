/*
 * Adds gemValue to the saved GEMS total, passes the gain and new total to PointController, and
 * plays the gem sound at 0.2 volume.
 */
using UnityEngine;

public class GemScript : MonoBehaviour {
	public int gemValue =1;
	public AudioClip GemSound;
	private int gems;
	public void addGem(){
		gems = PlayerPrefs.GetInt ("GEMS", 0);
		gems += gemValue;
		PlayerPrefs.SetInt ("GEMS", gems);
		PointController.GetInstance().SetCurrentGems(gemValue, gems);
		NGUITools.PlaySound (GemSound, 0.2f);
	}
}
