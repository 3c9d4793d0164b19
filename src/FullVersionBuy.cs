/*
 * Shows a free-version notice and buy button for three seconds after OnBoundryEnter, and opens the
 * store page for the running platform from buy.
 */
using UnityEngine;

public class FullVersionBuy : MonoBehaviour {
	public float startTime;
	private bool displayText;
	public GameObject fullButton;
	// Use this for initialization
	void Awake () {
		startTime = 0f;
		displayText = false;
	}
	public void OnBoundryEnter(){
		startTime = Time.time;
		fullButton.SetActive (true);
		displayText = true;
	}
	void OnGUI(){
		//show someting on gui for couple of seconds and then hide it if dont touch it!
		if (startTime!=0f && Time.time - startTime < 3.0f) {
			GUIStyle myButtonStyle = GUI.skin.GetStyle("Label");
			myButtonStyle.fontSize = 30;
			myButtonStyle.alignment = TextAnchor.UpperCenter;

			// The 550 by 150 box is centered on screen, then raised 45 pixels.
			GUI.Label (new Rect (Screen.width / 2 - 550 / 2, Screen.height / 2 - 150 / 2 - 45, 550, 150), "This area is unavailable in the free version. To get the Full Version click the button below:", myButtonStyle);
		} else {
			displayText=false;
			fullButton.SetActive(false);
		}
		// Button visibility follows displayText on every GUI event.
		if (!displayText) {
			fullButton.SetActive (false);
		} else {
			fullButton.SetActive (true);
		}
	}
	/// <summary>
	/// On platforms other than iPhone and Android this does nothing.
	/// </summary>
	public void buy(){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL ("itms-apps://itunes.apple.com/app/goat-rampage/idYOUR_APP_STORE_ID");
		}else if(Application.platform == RuntimePlatform.Android){
			Application.OpenURL ("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME");
		}
	}
}
