/*
 * Keeps the score, the mission countdown and the on-screen messages for one scene, and is reached
 * as a scene singleton through GetInstance. Start reads saved settings (score multiplier, extra
 * time, mode, sound, music, record key) before any scoring happens. addPoints feeds the sliding
 * score labels and, in mission mode, the mission controller. Update runs the countdown and, when
 * it expires, either shows the record popup or hands over to the mission controller's time-over
 * path. stopTimer, startTimer, pause and closePausePopup share startTime and pauseTime so the
 * remaining time survives a pause.
 */
using UnityEngine;
using System.Collections;
using System;

public class PointController : MonoBehaviour
{
	/// <summary>
	/// Selects which clip array playSound draws from; woman reuses the human clips at a higher
	/// pitch.
	/// </summary>
	public enum materialType
	{
		wood,
		metal,
		barrel,
		stone,
		human,
		woman,
		elephant
	};

	/// <summary>
	/// Different points factories, to add bonus animation
	/// </summary>
	public enum pointsCollect
	{
		normal,
		car,
		helicopter,
		catapult		
	};
	/// <summary>
	/// Local positions the score labels move between: a newly shown label travels from
	/// hidePositionUp to hidePositionDown.
	/// </summary>
	private Vector3 showPosition = new Vector3(0, -250, 0);
	private Vector3 hidePositionDown = Vector3.zero;
	private Vector3 hidePositionUp = new Vector3(0, -500, 0);
	public UILabel mainText;
	private static PointController instance;
	private int points = 0;
	/// <summary>
	/// Points gained since the last label was shown; animateLabels displays this sum and then
	/// zeroes it.
	/// </summary>
	private int tempPoints = 0;
	public GameObject Label;
	public UILabel[] labels;
	TweenPosition[] tweens;
	private string type = "test";
	private float garbageFreq = 30f;
	private float ramPower;

	/// <summary>
	/// Index of the next label in the ring that animateLabels cycles through; it wraps back to 0
	/// after the last label.
	/// </summary>
	private int currentLabel;
	
	public UILabel TotalPoints;

	public bool gameOver = false;

	public AudioClip[] woodSounds, metalSounds, barrelSounds, stoneSounds, humanSounds, elephantSounds;

	public AudioClip vehicleNotification;

	public int RECORD = 0;
	/// <summary>
	/// PlayerPrefs key for this level's best score; while it holds RECORD_ERROR the scene has no
	/// record, and every record read or write is skipped.
	/// </summary>
	private string recordKey = "RECORD_ERROR";

	public EasyJoystick JoyStick;
	public EasyButton Jump;

	private bool tresspassed;
	private bool BalloonPeople;

	public GameObject FreeFenceNColliders;

	private bool freeMode = false;

	public EasyButton revive;

	private bool firstRide;

	public UILabel Timer;
	public UISprite TimerBackground;

	public UILabel CurrentGold, CurrentGems;

	/// <summary>
	/// Time of the last scene-change request; reset and mainMenu ignore calls made within 3 s of
	/// it, including the first 3 s after Start.
	/// </summary>
	private float lastClick;

	public TweenAlpha RecordPopup;

	public Collider ClosePopup, ShareFacebook, ShareTwitter;

	public UILabel RecordPopupValue;

	public SocialController socialController;

	public bool SoundOn;

	private bool MusicOn;

	public bool freeVersion = false;

	private pointsCollect collectType = pointsCollect.normal;

	public MissionController MC;
	public VehicleController VC;

	public bool MissionMode = false;

	public float MISSION_TIME = 120;

	/// <summary>
	/// Countdown origin: remaining time is MISSION_TIME + startTime - Time.time.
	/// </summary>
	private float startTime;

	private bool TimerStarted;

	public bool gamePaused = false;
	public bool MissionOver = false;

	/// <summary>
	/// Time.time when stopTimer ran; startTimer adds the gap since then to startTime.
	/// </summary>
	private float pauseTime;

	public EasyButton PauseButton;
	public EasyButton MissionButton;

	public UIPanel PausePanel;

	public Collider RestartButton, MainMenuButton, ClosePausePopupButton;

	private Color gemColor;

	//PlayerPrefs "ADDITIONAL_TIME"

	//PlayerPrefs "POINTS_MULTI"
	private int pointsMulti;

	/// <summary>
	/// Returns the cached instance, searching the scene only while none is cached; with no
	/// PointController present it logs an error and returns null.
	/// </summary>
	public static PointController GetInstance()
	{
		if (!instance)
		{
			instance = (PointController)FindObjectOfType(typeof(PointController));
			if (!instance)
			{
				Debug.LogError("There needs to be one active PointController script on a GameObject in your scene.");
			}
		}
		return instance;
	}
	
	void Start()
	{
		//DEBUG POINT:
		PlayerPrefs.DeleteKey("RECORD");

		gemColor = new Color(0, 0, 0);

		PlayerPrefs.SetString("SHOW_ADMOB", "TRUE");


		Screen.showCursor = false;
		freeMode = false;


		// The saved score multiplier is clamped to 1..3, so a saved 5 becomes 3 and a saved 0
		// becomes 1; with no key, 1 is stored and used. Only the typed addPoints applies it.
		if (PlayerPrefs.HasKey("POINTS_MULTI"))
		{
			pointsMulti = PlayerPrefs.GetInt("POINTS_MULTI");
			if (pointsMulti < 1)
			{
				pointsMulti = 1;
			}
			else if (pointsMulti > 3)
			{
				pointsMulti = 3;
			}
		}
		else
		{
			//just in case
			PlayerPrefs.SetInt("POINTS_MULTI", 1);
			pointsMulti = 1;
		}


		// Each unit of ADDITIONAL_TIME adds 5 seconds, so a saved 3 makes a 120 s mission last 135
		// s; negative values count as 0.
		if (PlayerPrefs.HasKey("ADDITIONAL_TIME"))
		{
			int additionalTime = PlayerPrefs.GetInt("ADDITIONAL_TIME");
			if (additionalTime < 0)
			{
				additionalTime = 0;
			}
			MISSION_TIME += 5 * additionalTime;
		}
		else
		{
			//just in case
			PlayerPrefs.SetInt("ADDITIONAL_TIME", 0);
		}

		BalloonPeople = false;
		
		ramPower = 1;
		
		SoundOn = true;
		
		// Every label must carry a TweenPosition; both ends are set to hidePositionUp so each
		// label starts parked there.
		tweens = new TweenPosition[labels.Length];
		for (int i = 0; i < tweens.Length; i++)
		{
			tweens[i] = labels[i].gameObject.GetComponent<TweenPosition>();
		}
		
		for (int i = 0; i < tweens.Length; i++)
		{
			tweens[i].from = hidePositionUp;
			tweens[i].to = hidePositionUp;
		}
		
		gameOver = false;
		mainText.text = string.Empty;

		// Maps the scene name to its record key; any other scene keeps RECORD_ERROR and never
		// reads or saves a record.
		if(Application.loadedLevelName == "level2")
		{
			recordKey = "RECORD_LEVEL_2";
		}
		else if(Application.loadedLevelName == "level3")
		{
			recordKey = "RECORD_LEVEL_3";
		}
		else if (Application.loadedLevelName == "GoatMap" || Application.loadedLevelName == "GoatMapFree")
		{
			recordKey ="RECORD_LEVEL_1";
		}

		if(recordKey != "RECORD_ERROR")
		{
			if(PlayerPrefs.HasKey(recordKey))
			{
				RECORD = PlayerPrefs.GetInt(recordKey);
			}
			else
			{
				PlayerPrefs.SetInt(recordKey, 0);
				RECORD = 0;
			}
		}

		tresspassed = false;

		
		// TRUE keeps the free-version fence and colliders, while any other saved value destroys
		// them; with no key, freeVersion keeps its serialized value and the fence stays.
		if (PlayerPrefs.HasKey("FREE_VERSION"))
		{
			if (PlayerPrefs.GetString("FREE_VERSION") == "TRUE")
			{
				freeVersion = true;
			}
			else 
			{
				Destroy(FreeFenceNColliders);
				freeVersion = false;
			}
		}
		else
		{
			
		}

		revive.enabled = false;

		Time.timeScale = 1;

		firstRide = true;

		lastClick = Time.time;

		mainText.text = Localization.instance.Get("loading");
		StartCoroutine(hideMainText(5f));

		ClosePopup.enabled = false;
		ShareTwitter.enabled = false;
		ShareFacebook.enabled = false;

		GameObject socialControllerObj = GameObject.Find("SocialSender");
		if (socialControllerObj != null)
		{
			socialController = socialControllerObj.GetComponent<SocialController>();
		}
		
		// Without a SOUND key SoundOn stays true from above; without a MUSIC key MusicOn keeps its
		// default false, so the scene's audio is stopped further down.
		if (PlayerPrefs.HasKey("SOUND"))
		{
			if (PlayerPrefs.GetString("SOUND") == "TRUE")
			{
				SoundOn = true;
			}
			else
			{
				SoundOn = false;
			}
		}
		else
		{
			
		}
		
		if (PlayerPrefs.HasKey("MUSIC"))
		{
			if (PlayerPrefs.GetString("MUSIC") == "TRUE")
			{
				MusicOn = true;
			}
			else
			{
				MusicOn = false;
			}
		}
		else
		{

		}


		// All audio is paused only when both sound and music are off.
		if(!MusicOn && !SoundOn)
		{
			AudioListener.pause = true;
		}

		// A missing or unrecognised MODE leaves the serialized MissionMode in place.
		if (PlayerPrefs.HasKey("MODE"))
		{
			if (PlayerPrefs.GetString("MODE") == "FREE")
			{
				MissionMode = false;
			}
			else if (PlayerPrefs.GetString("MODE") == "MISSION")
			{
				MissionMode = true;
			}
			else
			{
				
			}
		}
		else
		{

		}

		if(!MusicOn)
		{
			audio.Stop();
		}
		else
		{
			audio.mute = false;
		}

		collectType = pointsCollect.normal;


		// NGUI's interface sounds follow the sound setting as well.
		if(!SoundOn)
		{
			NGUITools.soundVolume = 0f;
		}
		else
		{
			NGUITools.soundVolume = 1f;
		}

		startTime = Time.time;


		// Free play hides the countdown, while mission mode activates the mission controller's
		// object.
		if (!MissionMode)
		{
			Timer.enabled = false;
			TimerBackground.enabled = false;
		}
		else
		{
			MC.gameObject.SetActive(true);
		}

		if (PlayerPrefs.HasKey("MONEY"))
		{
			CurrentGold.text = PlayerPrefs.GetInt("MONEY").ToString();
		}
		else
		{
			CurrentGold.text = "0";
		}

		if (PlayerPrefs.HasKey("GEMS"))
		{
			CurrentGems.text = PlayerPrefs.GetInt("GEMS").ToString();
		}
		else
		{
			CurrentGems.text = "0";
		}

		ClosePausePopupButton.GetComponentInChildren<UISprite>().spriteName = "close";

		// The pause button becomes usable after 5 s, the same delay after which the loading
		// message is cleared.
		StartCoroutine(turnPauseButtonActive());
	}

	private void showAd()
	{
		AdMobController.Instance.showIntersitial();
	}

	IEnumerator turnPauseButtonActive()
	{
		yield return new WaitForSeconds(5f);

		PauseButton.isActivated = true;
	}

	public void balloonPeople()
	{
		// Shown only once per scene; a new TweenAlpha fades the message out over 2 s.
		if(!BalloonPeople)
		{
			BalloonPeople = true;

			mainText.text = Localization.instance.Get("balloon_people");

			TweenAlpha tw = mainText.gameObject.AddComponent<TweenAlpha>();

			tw.from = 1f;
			tw.to = 0;
			tw.duration = 2f;
			tw.Play();
		}
	}

	/// <summary>
	/// Shows the text.
	/// </summary>
	/// <param name="text">Text.</param>
	public void showText(string text)
	{
		// Alpha is set back to 1 because the fade tweens used by balloonPeople, fuckedUp and
		// noPass leave the text at 0; hideMainText clears the text after the delay.
		mainText.alpha = 1;
		mainText.text = text;
		StartCoroutine(hideMainText(2f));
	}

	/// <summary>
	/// Shows the text.
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="time">Time.</param>
	public void showText(string text, int time)
	{
		mainText.alpha = 1;
		mainText.text = text;
		StartCoroutine(hideMainText(time));
	}

	/// <summary>
	/// Shows the text.
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="time">Time.</param>
	public void showText(string text, int time, Color color)
	{
		// The colour stays until hideMainText resets it to white when the delay ends.
		mainText.color = color;
		mainText.alpha = 1;
		mainText.text = text;
		StartCoroutine(hideMainText(time));
	}

	public bool isBalloonPeople()
	{
		return BalloonPeople;
	}

	/// <summary>
	/// Adds the points.
	/// </summary>
	/// <param name="points">Points.</param>
	public void addPoints(int points)
	{
		// Untyped points skip the multiplier and the mission controller, and are labelled normal.
		this.points += points;
		this.tempPoints += points;
		
		animateLabels("normal", points);
		
		TotalPoints.text = this.points.ToString();
	}

	/// <summary>
	/// Adds the points by type. Animation and score influence
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="points">Points.</param>
	public void addPoints(string type, int points)
	{
		// The score counts the multiplied points even when the mission controller rejects the
		// object; a rejected object only shows no label, and its points stay in tempPoints for the
		// next label. With multiplier 2, 5 points add 10.
		this.points += points * pointsMulti;
		this.tempPoints += points * pointsMulti;

		if (MC != null && MissionMode)
		{
			if(MC.addObject(type, points * pointsMulti, collectType))
			{
				animateLabels(type, points * pointsMulti);
			}
		}
		else
		{
			animateLabels(type, points * pointsMulti);
		}

		TotalPoints.text = this.points.ToString();
	}

	void Update()
	{
		//verbose check for buttonback
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			mainMenu();
		}

		if(!MissionOver)
		{
			if(TimerStarted)
			{
				// Remaining seconds are truncated before being split, so a 130 s mission 5.5 s in
				// leaves 124 s and displays 02:04.
				int minutesLeft = (int)(MISSION_TIME + startTime - Time.time) / 60;
				int secondsLeft = (int)(MISSION_TIME + startTime - Time.time) % 60;
				
				Timer.text = string.Format("{0:00}:{1:00}", minutesLeft, secondsLeft);

				// When time runs out, a score above a valid record opens the popup first;
				// otherwise the mission controller handles time-over at once. MissionOver stops
				// this block from running again.
				if ((int)(MISSION_TIME + startTime - Time.time) <= 0)
				{
					MissionOver = true;

					//check for record update

					if (points > RECORD && recordKey != "RECORD_ERROR")
					{
						mainText.text = string.Empty;
						RecordPopupValue.text = points.ToString();

						updateRecord(points);
						showRecordPopup();
					}
					else
					{
						MC.timeOver();
					}

				}
			}
		}

		// gameOver works as a one-frame flag: GameOver sets it and the next Update clears it while
		// enabling revive.
		if (gameOver)
		{
			resolveMode();
		}
	}

	void resolveMode()
	{
		gameOver = false;
		revive.enabled = true;
	}

	/// <summary>
	/// Stores pts as this level's record without comparing it to the current one, so callers
	/// compare first.
	/// </summary>
	public void updateRecord (int pts)
	{
		if (recordKey != "RECORD_ERROR")
		{
			PlayerPrefs.SetInt(recordKey, pts);
			RECORD = pts;
		}
	}
	
	/// <summary>
	/// Disabling revive also hands the player back their foot controls through exitRide.
	/// </summary>
	public void setRivive (bool enabled)
	{
		revive.enabled = enabled;
		
		if (! enabled)
		{
			exitRide ();
		}
	}

	/// <summary>
	/// Enables revive and disables the joystick and jump; exitRide or hideJoystick(false) turns
	/// them back on.
	/// </summary>
	public void catapultShot()
	{
		revive.enabled = true;
		JoyStick.enabled = false;
		Jump.enabled = false;
	}


	/// <summary>
	/// Waits time seconds of scaled game time, then clears the message and undoes any colour set by
	/// the three-argument showText.
	/// </summary>
	IEnumerator hideMainText(float time)
	{
		yield return new WaitForSeconds(time);
		
		mainText.color = Color.white; //default color
		mainText.text = string.Empty;
	}
	
	/// <summary>
	/// Shows tempPoints on the next label in the ring. The label shown last (the final one when
	/// currentLabel is 0) moves to hidePositionDown in 0.3 s. The current one is reset, filled,
	/// tinted by collectType and moved from hidePositionUp to hidePositionDown over 2 s. With three
	/// labels, currentLabel 0 hides label 2, shows label 0 and advances to 1.
	/// </summary>
	private void animateLabels(string type, int points)
	{
		// A sum of zero or below shows no label and is left to keep accumulating.
		if(tempPoints <= 0)
		{
			return;
		}

		if (currentLabel == 0)
		{
			tweens[tweens.Length - 1].from = tweens[tweens.Length - 1].transform.localPosition;
			tweens[tweens.Length - 1].to = hidePositionDown;
			tweens[tweens.Length - 1].duration = 0.3f;
			tweens[tweens.Length - 1].Play();
		}
		else
		{
			tweens[currentLabel - 1].from = tweens[currentLabel - 1].transform.localPosition;
			tweens[currentLabel - 1].to = hidePositionDown;
			tweens[currentLabel - 1].duration = 0.3f;
			tweens[currentLabel - 1].Play();
		}
		
		tweens[currentLabel].Reset();
		
		// The text uses tempPoints rather than the points argument, so amounts held back when an
		// earlier label was skipped are included.
		labels[currentLabel].text = type + " +" + tempPoints;
		
		switch (collectType)
		{
			case pointsCollect.normal:
				labels[currentLabel].color = Color.white;
				break;
			case pointsCollect.car:
				labels[currentLabel].color = new Color(40f/255f, 100f/255f, 189f/255f);
				break;
			case pointsCollect.helicopter:
				labels[currentLabel].color = new Color(44f/255f, 186f/255f, 51f/255f);
				break;
			case pointsCollect.catapult:
				labels[currentLabel].color = new Color(197f/255f, 143f/255f, 33f/255f);
				break;		
			default:
				break;
		}

		tempPoints = 0;


		tweens[currentLabel].from = hidePositionUp;
		tweens[currentLabel].to = hidePositionDown;
		tweens[currentLabel].duration = 2f;
		tweens[currentLabel].Play();

		currentLabel++;
		if(currentLabel >= tweens.Length)
		{
			currentLabel = 0;
		}
	}
	
	/// <summary>
	/// Plays a random clip from the material's array at volume 0.75 to 1 with a slight pitch
	/// spread; woman uses the human clips at pitch 1.2 to 1.3. The array for the chosen material
	/// must hold at least one clip.
	/// </summary>
	public void playSound(materialType sound)
	{
		if (SoundOn)
		{
			switch (sound)
			{
				case materialType.wood:
					NGUITools.PlaySound(woodSounds[UnityEngine.Random.Range(0, woodSounds.Length)], UnityEngine.Random.Range(0.75f, 1f), UnityEngine.Random.Range(0.95f, 1.05f));
					break;
				
				case materialType.metal:
					NGUITools.PlaySound(metalSounds[UnityEngine.Random.Range(0, metalSounds.Length)], UnityEngine.Random.Range(0.75f, 1f), UnityEngine.Random.Range(0.95f, 1.05f));
					break;
				
				case materialType.barrel:
					NGUITools.PlaySound(barrelSounds[UnityEngine.Random.Range(0, barrelSounds.Length)], UnityEngine.Random.Range(0.75f, 1f), UnityEngine.Random.Range(0.95f, 1.05f));
					break;
				
				case materialType.stone:
					NGUITools.PlaySound(stoneSounds[UnityEngine.Random.Range(0, stoneSounds.Length)], UnityEngine.Random.Range(0.75f, 1f), UnityEngine.Random.Range(0.95f, 1.05f));
					break;
				
				case materialType.human:
					NGUITools.PlaySound(humanSounds[UnityEngine.Random.Range(0, humanSounds.Length)], UnityEngine.Random.Range(0.75f, 1f), UnityEngine.Random.Range(0.95f, 1.05f));
					break;
				
				case materialType.woman:
					NGUITools.PlaySound(humanSounds[UnityEngine.Random.Range(0, humanSounds.Length)], UnityEngine.Random.Range(0.75f, 1f), UnityEngine.Random.Range(1.2f, 1.3f));
					break;
				
				case materialType.elephant:
					NGUITools.PlaySound(elephantSounds[UnityEngine.Random.Range(0, elephantSounds.Length)], UnityEngine.Random.Range(0.75f, 1f), UnityEngine.Random.Range(0.95f, 1.05f));
					break;
				
				default:
					break;
			}
		}
	}
	
	public void GameOver()
	{
		gameOver = true;
	}
	
	/// <summary>
	/// Reloads the map at most once per 3 s. A beaten record is saved first, then the free map
	/// loads in the free version, or the scene for LAST_LEVEL 0, 1 or 2 otherwise. Any other
	/// LAST_LEVEL value loads no scene, though lastClick is still updated.
	/// </summary>
	public void reset()
	{
		if (Time.time - lastClick > 3f)
		{
			lastClick = Time.time;

			if (points > RECORD && recordKey != "RECORD_ERROR")
			{
				PlayerPrefs.SetInt(recordKey, points);
			}

			if(freeVersion)
			{
				Application.LoadLevel("GoatMapFree");
			}
			else
			{
				switch(PlayerPrefs.GetInt("LAST_LEVEL"))
				{
					case 0:
						Application.LoadLevel("GoatMap");

						break;
					case 1:
						
						Application.LoadLevel("level2");

						break;
					case 2:


						Application.LoadLevel("level3");

						break;
				}
			}

		}
	}
	
	/// <summary>
	/// Saves a beaten record and returns to the menu scene, with the same 3 s guard as reset;
	/// Escape in Update also comes here.
	/// </summary>
	public void mainMenu()
	{
		if (Time.time - lastClick > 3f)
		{
			lastClick = Time.time;

			if (points > RECORD && recordKey != "RECORD_ERROR")
			{
				PlayerPrefs.SetInt(recordKey, points);
			}
			
			Application.LoadLevel("menu");
		}
	}

	public bool FreeMode
	{
		get
		{
			return freeMode;
		}
	}
	
	/// <summary>
	/// Person is scored by collection
	/// </summary>
	/// <param name="type">Type.</param>
	public void ride(pointsCollect type)
	{
		// Vehicle controls replace foot controls. collectType then sets the label tint and is
		// passed to the mission controller, and the ride message appears only on the scene's first
		// ride.
		JoyStick.enabled = false;
		Jump.enabled = false;

		collectType = type;

		if(firstRide)
		{
			firstRide = false;
			
			mainText.text = Localization.instance.Get("lets_ride");
			StartCoroutine(hideMainText(3f));
		}
	}

	/// <summary>
	/// Person isn't scored, abandons vehicle
	/// </summary>
	public void exitRide()
	{
		// Restores the white label tint and the foot controls.
		collectType = pointsCollect.normal;

		JoyStick.enabled = true;
		Jump.enabled = true;
	}

	public void fuckedUp()
	{
		// An existing TweenAlpha on the text is reused and reset so the fade restarts from full
		// opacity.
		mainText.text = Localization.instance.Get("wall_curse");
		
		TweenAlpha tw = mainText.gameObject.GetComponent<TweenAlpha>();

		if(tw == null)
		{
			tw = mainText.gameObject.AddComponent<TweenAlpha>();
		}

		tw.Reset();
		
		tw.from = 1f;
		tw.to = 0;
		tw.duration = 2f;
		tw.Play();
	}

	public void noPass()
	{
		// Shown only once per scene, with the same fade as fuckedUp.
		if(!tresspassed)
		{
			tresspassed = true;

			mainText.text = Localization.instance.Get("no_trespassing");

			TweenAlpha tw = mainText.gameObject.GetComponent<TweenAlpha>();

			if(tw == null)
			{
				tw = mainText.gameObject.AddComponent<TweenAlpha>();
			}

			tw.Reset();

			tw.from = 1f;
			tw.to = 0;
			tw.duration = 2f;
			tw.Play();
		}
	}


	/// <summary>
	/// Blocks the joystick, vehicle entry and mission button, enables the share and close
	/// colliders, and fades the popup in. After 1.2 s it calls stopTimer, which nearly freezes
	/// scaled time.
	/// </summary>
	private void showRecordPopup()
	{
		hideJoystick(true);
		
		VC.EnterVehicle.enabled = false;

		MC.hideButton(true);

		ShareTwitter.enabled = true;
		ShareFacebook.enabled = true;

		ClosePopup.enabled = true;

		RecordPopup.Reset();

		RecordPopup.from = 0;
		RecordPopup.to = 1f;
		RecordPopup.Play();

		Invoke("stopTimer", 1.2f);
	}

	/// <summary>
	/// When no SocialSender object was found in Start, a Facebook page opens in the browser
	/// instead.
	/// </summary>
	public void shareFacebook()
	{
		if (socialController != null)
		{
			socialController.shareOnFacebook();
		}
		else
		{
			Application.OpenURL("https://www.facebook.com/examplegamepage");
		}
	}

	public void shareTwitter()
	{
		if (socialController != null)
		{
			socialController.shareOnTwitter();
		}
		else
		{
			Application.OpenURL("https://twitter.com/ExampleGamePage");
		}
	}

	/// <summary>
	/// Both the record and no-record endings reach MC.timeOver; on this path it runs after the
	/// popup is closed.
	/// </summary>
	public void disablePopup()
	{
		NGUITools.SetActive(RecordPopup.gameObject, false);
		
		PauseButton.isActivated = true;
		
		MC.timeOver();
	}
	
	public void closePopup()
	{
		ShareTwitter.enabled = false;
		ShareFacebook.enabled = false;

		ClosePopup.enabled = false;

		RecordPopup.alpha = 0;

		disablePopup();
	}

	#region joystick

	public void hideJoystick(bool hide)
	{
		JoyStick.enabled = !hide;
		Jump.enabled = !hide;
	}

	/// <summary>
	/// Returns the vehicle controller's result, or false when there is no vehicle controller.
	/// </summary>
	public bool hideVehicleJoystick(bool hide)
	{
		if(VC != null)
		{
			return VC.enableJoystick(!hide);
		}
		else
		{
			return false;
		}
	}

	public void switchToNormalCamera()
	{
		if(VC != null)
		{
			VC.switchToNormalCamera();
		}

	}

	#endregion //joystick

	#region currencies

	/// <summary>
	/// The message appears only for a gain, while the label always shows the total.
	/// </summary>
	public void SetCurrentGold(int gold, int totalGold)
	{
		if (gold > 0)
		{
			showText("+" + gold + " gold", 2, Color.yellow);
		}

		CurrentGold.text = totalGold.ToString();
	}

	/// <summary>
	/// One gem gives singular text in yellow and more than one gives plural text in gemColor; zero
	/// or fewer shows no message.
	/// </summary>
	public void SetCurrentGems(int gems, int totalGems)
	{
		if (gems == 1)
		{
			showText("+" + gems + " gem", 2, Color.yellow);
		}
		else if (gems > 1)
		{
			showText("+" + gems + " gems", 2, gemColor);
		}

		CurrentGems.text = totalGems.ToString();
	}

	#endregion //currencies


	#region pausing & startingTimer

	/// <summary>
	/// This function turns on mission mode and starts the timer
	/// </summary>
	public void startMission()
	{
		// Restarts the countdown from now; Update replaces this fixed text on the next frame.
		Timer.text = "02:00";
		startTime = Time.time;

		TimerStarted = true;
	}

	/// <summary>
	/// timeScale is set to a tiny positive value rather than 0, so scaled Time.time barely advances
	/// while paused.
	/// </summary>
	public void stopTimer()
	{
		TimerStarted = false;
		pauseTime = Time.time;
		Time.timeScale = 0.0000001f;
		PauseButton.isActivated = false;
	}

	public void startTimer()
	{
		// Only a mission counts down; free play resumes without a timer.
		TimerStarted = MissionMode;
		// Shifting startTime by the paused span keeps the remaining time: paused at 40 and resumed
		// at 45, a start of 10 moves to 15.
		startTime += Time.time - pauseTime;

		Time.timeScale = 1;
		PauseButton.isActivated = true;

	}

	/// <summary>
	/// Pause game-process: UI panels, buttons, joystick, stop timer
	/// </summary>
	public void pause()
	{
		//make pause popup visible
		PausePanel.alpha = 1;

		RestartButton.enabled = true;
		MainMenuButton.enabled = true;
		ClosePausePopupButton.enabled = true;

		if (MissionMode)
		{
			//blocking input is there're no active mission
			MissionButton.isActivated = false;
		}

		gamePaused = true;

		JoyStick.enabled = false;
		Jump.enabled = false;
		

		stopTimer();
	}

	/// <summary>
	/// resume game
	/// </summary>
	public void closePausePopup()
	{
		//make pause popup invisible
		PausePanel.alpha = 0;
		
		RestartButton.enabled = false;
		MainMenuButton.enabled = false;
		ClosePausePopupButton.enabled = false;

		gamePaused = false;

		// Once the mission has ended only the pause button comes back; startTimer is not called,
		// so timeScale stays near zero.
		if (MissionMode)
		{
			if (!MissionOver)
			{
				MissionButton.isActivated = true;

				JoyStick.enabled = true;
				Jump.enabled = true;

				startTimer();
			}
			else
			{
				PauseButton.isActivated = true;
			}

		}
		else
		{
			MissionButton.isActivated = true;

			JoyStick.enabled = true;
			Jump.enabled = true;
			
			startTimer();
		}
	}

	#endregion //pausing & startingTimer
}
