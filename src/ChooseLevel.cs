/*
 * Runs the level-select menu: it reads saved settings to choose between free and full modes,
 * totals goal progress, and handles level buttons, popups and gem purchases. A level button sets
 * currentLevel and calls animateMainPanel, which fades the main panel and goes through startLevel
 * to showPopup, offering mission or free play. freeMode or misssionMode then save the MODE, fade
 * in the loading panel and load the scene one second later. The started flag blocks level taps
 * until a close handler clears it, and each popup disables the level and back buttons that its
 * close path enables again. Popups are hidden by moving them 3000 units up.
 */
using UnityEngine;
using System.Collections;

public class ChooseLevel : MonoBehaviour {
	/// <summary>
	/// Keeps its true default when no FREE_VERSION key is saved, though the free-mode setup in
	/// Start then does not run.
	/// </summary>
	private bool freeVersion = true;
	public UILabel Level4UnlockRequirements;
	public AudioClip errorSound;
	public AudioClip cashSound;
	public UILabel UnlockRequirements;
	public UILabel Progress;
	private int currentLevel;
	public TweenAlpha MainPanelTween;
	public TweenAlpha LoadingPanelTween;
	private bool started;
	public GameObject BuyFull;
	public TweenAlpha Popup;
	public Transform PopupBuyFull;
	public Collider PopupButtonMission;
	public Collider PopupButtonFreePlay;
	public Transform NoCashPopup;
	public Transform BuyGemsPopup;
	public Transform LockedMission;
	

	/// <summary>
	/// Sum of the three saved L*_PASSED goal counts, shown out of 36; the third level needs 12.
	/// </summary>
	private int progress;
	public AudioClip LockedSound;

	public Collider level1Button; 
	public Collider level2Button;
	public Collider level3Button;
	public Collider level4Button;
	public Collider ClosePopup;
	private string Level1_NAME = "GoatMap";
	private string Level2_NAME = "level2";
	private string Level3_NAME = "level3";

	public EasyButton BackButton;

	private bool unlockAll;
	/// <summary>
	/// Set by showPopup when the third level still lacks goals; it makes misssionMode refuse to
	/// start.
	/// </summary>
	private bool lockedMode;
	public UILabel UnlockLevelsPrice;
	public Transform FreeLocksButtons;
	public UITexture Level2Texture;
	public UITexture Level3Texture;
	public UITexture Level4Texture;

	public GameObject BuyGemsPanel;
	// Use this for initialization
	void Start () {
		GooglePurchases.init (BuyGemsPanel);
		GooglePurchases.setTarget (BuyGemsPanel);
		started = false;
		unlockAll = false;
		Time.timeScale = 1f;
		currentLevel = 0;
		// A saved FREE_VERSION of TRUE forces free mode: level 0, the other level textures drawn
		// black, the level 4 label emptied; any other value means the full version.
		if (PlayerPrefs.HasKey ("FREE_VERSION")) {
			if(PlayerPrefs.GetString("FREE_VERSION") == "TRUE"){
				currentLevel = 0;
				freeVersion = true;
				PlayerPrefs.SetInt("LAST_LEVEL", 0);
				FreeLocksButtons.localPosition = Vector3.zero;
				Level4UnlockRequirements.text = string.Empty;
				Level2Texture.color = Color.black;
				Level3Texture.color = Color.black;
				Level4Texture.color = Color.black;
			}else{
				BuyFull.SetActive(false);
				freeVersion = false;
				if(PlayerPrefs.HasKey("LAST_LEVEL")){
					// Only 0 to 3 are copied; any other saved value leaves currentLevel at 0.
					switch(PlayerPrefs.GetInt("LAST_LEVEL")){
						case (0):
							currentLevel = 0;
							break;
						case (1):
							currentLevel = 1;
							break;
						case (2):
							currentLevel = 2;
							break;
						case (3):
							currentLevel = 3;
							break;
					}
				}else{
					currentLevel = 0;
					PlayerPrefs.SetInt("LAST_LEVEL",0);
				}
			}
		}else{
			print ("Error, NO KEY");
		}
		PopupButtonMission.enabled = false;
		PopupButtonFreePlay.enabled = false;
		string L0 = "L0_PASSED";
		string L1 = "L1_PASSED";
		string L2 = "L2_PASSED";

		UnlockLevelsPrice.text = BuyStuffPanel.UNLOCK_ALL_LEVELS.ToString();


		progress = 0;
		// The Windows player gets the full 36 goals without reading saved progress.
		if (Application.platform == RuntimePlatform.WindowsPlayer) {
			progress = 36;
		} else {
			// Missing goal keys are created as 0; saved counts of 5, 4 and 3 give progress 12,
			// enough for the third level.
			if (PlayerPrefs.HasKey (L0)) {
				progress += PlayerPrefs.GetInt (L0);
				print (L0 + " Progress: " + PlayerPrefs.GetInt (L0));
			} else {
				PlayerPrefs.SetInt (L0, 0);
			}
			if (PlayerPrefs.HasKey (L1)) {
				progress += PlayerPrefs.GetInt (L1);
				print (L1 + " Progress: " + PlayerPrefs.GetInt (L1));
			} else {
				PlayerPrefs.SetInt (L1, 0);
			}
			if (PlayerPrefs.HasKey (L2)) {
				progress += PlayerPrefs.GetInt (L2);
				print (L2 + " Progress: " + PlayerPrefs.GetInt (L2));
			} else {
				PlayerPrefs.SetInt (L2, 0);
			}
		}


		if (PlayerPrefs.HasKey ("UNLOCK_ALL_LEVELS") && PlayerPrefs.GetInt("UNLOCK_ALL_LEVELS")==1) {
			unlockAll = true;
		}

		// The full version shows the goal counter; the free version shows a fixed label instead.
		if (!freeVersion) {
			Progress.text = "Goals: " + progress + "/36";
		}else{
			Progress.text = "Full Version";
		}

	}

	public void touchLevel1(){
		if (started) {
			return;
		}
		currentLevel = 0;
		animateMainPanel ();
	}
	public void touchLevel2(){
		// Levels 2 and 3 are closed in the free version: the buy popup opens and the started check
		// is never reached.
		if (freeVersion) {
			showBuyFullPopup();
			NGUITools.PlaySound(errorSound);
			return;
		}
		if (started) {
			return;
		}
		currentLevel = 1;
		animateMainPanel ();
	}
	public void touchLevel3(){
		if (freeVersion) {
			showBuyFullPopup();
			NGUITools.PlaySound(errorSound);
			return;
		}
		if (started) {
			return;
		}
		currentLevel = 2;
		animateMainPanel ();
	}
	/// <summary>
	/// Level 4 never starts from here; it only plays the locked sound and, in the free version,
	/// opens the buy popup.
	/// </summary>
	public void touchLevel4(){
		NGUITools.PlaySound(LockedSound);
		if (freeVersion) {
			showBuyFullPopup();
		}
	}
	
	/// <summary>
	/// Opens the store page for the running platform, only logs on others, and plays the error
	/// sound in every case.
	/// </summary>
	public void buyFull(){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL ("itms-apps://itunes.apple.com/app/goat-rampage/idYOUR_APP_STORE_ID");
		}else if(Application.platform == RuntimePlatform.Android){
			Application.OpenURL ("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME");
		} else {
			print ("BuyFull");
		}
		NGUITools.PlaySound(errorSound);
	}
	
	private void animateMainPanel(){
		// Set before the fade so taps during the 0.3 s fade are ignored.
		started = true;
		MainPanelTween.Reset ();
		MainPanelTween.from = 1f;
		MainPanelTween.to = 0f;
		MainPanelTween.duration = 0.3f;
		MainPanelTween.Play (true);
		startLevel ();
	}
	
	/// <summary>
	/// Fades the mode popup out and disables its buttons so a mode cannot be chosen twice while the
	/// loading panel fades in over 0.6 s.
	/// </summary>
	private void animateLoadingPanel(){
		Popup.Reset ();
		Popup.from = 1f;
		Popup.to = 0f;
		Popup.Play ();
		PopupButtonMission.enabled = false;
		PopupButtonFreePlay.enabled = false;
		LoadingPanelTween.Reset ();
		LoadingPanelTween.from = 0f;
		LoadingPanelTween.to = 1f;
		LoadingPanelTween.duration = 0.6f;
		LoadingPanelTween.Play (true);
	}
	
	/// <summary>
	/// Saves the choice as LAST_LEVEL, which Start reads back in the full version; levels 1 to 3 do
	/// nothing in the free version.
	/// </summary>
	public void startLevel(){
		switch(currentLevel){
			case (0):
			PlayerPrefs.SetInt("LAST_LEVEL",0);
				showPopup();
			break;
			case (1):
			if(!freeVersion){
				PlayerPrefs.SetInt("LAST_LEVEL",1);
				showPopup();
			}
			break;
			case (2):
			if(!freeVersion){
				PlayerPrefs.SetInt("LAST_LEVEL",2);
				showPopup();
			}
			break;
			case (3):
			if(!freeVersion){
				PlayerPrefs.SetInt("LAST_LEVEL",3);
				showPopup();
			}
			break;
		}
	}
	public void backButton(){
		// The menu scene loads only while no level popup is open.
		if (!started) {
			Application.LoadLevel("menu");
		}
	}

	public void showBuyFullPopup(){
		// Placing the popup at the origin shows it; level, back and free-lock buttons stay
		// disabled until closeBuyFullPopup moves it back up.
		PopupBuyFull.position = Vector3.zero;
		level1Button.enabled = false;
		level2Button.enabled = false;
		level3Button.enabled = false;
		level4Button.enabled = false;
		BackButton.enable = false;
		BackButton.enabled = false;
		FreeLocksButtons.gameObject.SetActive (false);
	}
	public void closeBuyFullPopup(){
		
		level1Button.enabled = true;
		level2Button.enabled = true;
		level3Button.enabled = true;
		level4Button.enabled = true;
		BackButton.enable = true;
		BackButton.enabled = true;
		PopupBuyFull.position = new Vector3(0f,3000f,0f);
		FreeLocksButtons.gameObject.SetActive (true);
	}

	private void showPopup(){
		ClosePopup.enabled = true;
		level1Button.enabled = false;
		level2Button.enabled = false;
		level3Button.enabled = false;
		level4Button.enabled = false;
		BackButton.enable = false;
		BackButton.enabled = false;
		lockedMode = false;
		// Index 2 needs 12 goals unless all levels were bought; progress 7 shows the localized
		// complete text with 5 and locks mission mode.
		if (currentLevel == 2) {
			if (progress >= 12 || unlockAll) {
				lockedMode = false;
				LockedMission.localPosition = new Vector3 (0f, 3000f, 0f);
			} else {
				lockedMode = true;
				UnlockRequirements.text = Localization.instance.Get ("complete") + " " + (12 - progress) + " " + Localization.instance.Get ("more_goals");
				LockedMission.localPosition = Vector3.zero;
			}	
		} else {
			LockedMission.localPosition = new Vector3 (0f, 3000f, 0f);
			lockedMode = false;
		}
		// The free-lock buttons are hidden while the popup is open; closePopup shows them again.
		if (freeVersion) {
			FreeLocksButtons.gameObject.SetActive(false);
		}
		PopupButtonFreePlay.enabled = true;
		PopupButtonMission.enabled = true;
		Popup.Reset ();
		Popup.from = 0f;
		Popup.to = 1f;
		Popup.Play ();
	}
	
	/// <summary>
	/// Being an IEnumerator, this must run as a coroutine; the one-second wait lets the loading
	/// panel fade in before the scene loads.
	/// </summary>
	public IEnumerator freeMode(){
		PlayerPrefs.SetString ("MODE", "FREE");
		animateLoadingPanel ();
		yield return new WaitForSeconds (1f);
		loadLevel (currentLevel);
	}
	
	public IEnumerator misssionMode(){
		// While locked, only the error sound plays and the popup stays open.
		if (lockedMode) {
			NGUITools.PlaySound(errorSound);
		} else {
			PlayerPrefs.SetString ("MODE", "MISSION");
			
			animateLoadingPanel ();
			yield return new WaitForSeconds (1f);
			loadLevel (currentLevel);
		}
	}
	
	private void loadLevel(int level){
		// The scene comes from the currentLevel field; level 0 has a separate free scene and index
		// 3 only prints a message.
		switch (currentLevel) {
			case (0):
			if(freeVersion){
				Application.LoadLevel("GoatMapFree");
			}else{
				Application.LoadLevel("GoatMap");
			}
				break;
			case (1):
				Application.LoadLevel("level2");
				break;
			case (2):
				Application.LoadLevel("level3");
				break;
			case (3):
				print ("nie ma jeszcze levelu");
				break;
		}
	}
	
	/// <summary>
	/// Undoes showPopup and animateMainPanel: clears started, re-enables the buttons and fades the
	/// main panel back in.
	/// </summary>
	public void closePopup(){
		ClosePopup.enabled = false;
		started = false;

		level1Button.enabled = true;
		level2Button.enabled = true;
		level3Button.enabled = true;
		level4Button.enabled = true;
		BackButton.enabled = true;
		BackButton.enable = true;
		Popup.Reset ();
		Popup.from = 1f;
		Popup.to = 0f;
		Popup.Play ();
		
		MainPanelTween.Reset ();
		MainPanelTween.from = 0f;
		MainPanelTween.to = 1f;
		MainPanelTween.duration = 0.3f;
		MainPanelTween.Play (true);
		if (freeVersion) {
			FreeLocksButtons.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Pays BuyStuffPanel.UNLOCK_ALL_LEVELS from the saved GEMS count; with 50 gems and a price of
	/// 30, 20 are saved and showPopup re-runs so the lock lifts at once.
	/// </summary>
	public void unlockAllLevels(){
		int gems = PlayerPrefs.GetInt ("GEMS");
		if(gems - BuyStuffPanel.UNLOCK_ALL_LEVELS >=0){
			NGUITools.PlaySound(cashSound);
			PlayerPrefs.SetInt("UNLOCK_ALL_LEVELS",1);
			PlayerPrefs.SetInt("GEMS",gems-BuyStuffPanel.UNLOCK_ALL_LEVELS);
			unlockAll = true;
			showPopup();
		}else{
			// Without enough gems the mode popup fades out and the no-cash popup shows; level
			// buttons stay disabled until closeNoCashPopup or closeBuyPanel.
			ClosePopup.enabled = false;
			started = false;
			Popup.Reset ();
			Popup.from = 1f;
			Popup.to = 0f;
			Popup.Play ();
			NGUITools.PlaySound(errorSound);
			NoCashPopup.transform.localPosition = Vector3.zero;
			
		}
	}

	public void closeNoCashPopup(){
		NoCashPopup.transform.localPosition = new Vector3 (0f, 3000f, 0f);
		ClosePopup.enabled = false;
		started = false;
		
		level1Button.enabled = true;
		level2Button.enabled = true;
		level3Button.enabled = true;
		level4Button.enabled = true;
		BackButton.enabled = true;
		BackButton.enable = true;
		MainPanelTween.Reset ();
		MainPanelTween.from = 0f;
		MainPanelTween.to = 1f;
		MainPanelTween.duration = 0.3f;
		MainPanelTween.Play (true);
	}
	/// <summary>
	/// Swaps the no-cash popup for the gem shop, which Vector3.forward places at the origin one
	/// unit forward.
	/// </summary>
	public void openBuyPanel(){
		BackButton.enabled = true;
		BackButton.enable = true;
		NoCashPopup.transform.localPosition = new Vector3 (0f, 3000f, 0f);
		BuyGemsPopup.transform.localPosition = Vector3.forward;
	}
	public void closeBuyPanel(){
		// Hides the gem shop and restores the menu the same way closeNoCashPopup does.
		BuyGemsPopup.transform.localPosition = new Vector3 (0f, 3000f, 0f);

		ClosePopup.enabled = false;
		started = false;
		
		level1Button.enabled = true;
		level2Button.enabled = true;
		level3Button.enabled = true;
		level4Button.enabled = true;
		BackButton.enabled = true;
		BackButton.enable = true;
		MainPanelTween.Reset ();
		MainPanelTween.from = 0f;
		MainPanelTween.to = 1f;
		MainPanelTween.duration = 0.3f;
		MainPanelTween.Play (true);
	}

}
