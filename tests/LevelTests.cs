/*
 * Plays level scenes through scripted commands and checks what the player sees and what is saved:
 * scores with their multiplier and label ring, collectibles, gems, mission goals and timer, pause,
 * restart, the record popup, messages and audio settings. Each scenario starts with Play.Run,
 * which takes prefs, a scene to load and actions ('move', 'touch', 'call', 'wait', 'key'). Later
 * checks rely on Play.More carrying on from the state Run left. Results are read back through
 * Play.Text, Play.Object, Play.Get, PlayerPrefs, Time and AudioListener, and the returned text is
 * searched for 'sound' and 'OpenURL' lines.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Selects the full edition. Every scenario starts with it except the free-edition ones.
	/// </summary>
	const string Full = "pref FREE_VERSION FALSE";

	[Fact]
	public void MessScoresWithTheMultiplierOnTheLabelRing()
	{
		// With POINTS_MULTI 2, the barrel's mess is expected to score +20 on the first label, for
		// a total of 20.
		Play.Run(Full, "pref POINTS_MULTI 2", "load GoatMap", "move Barrel 0,0,35", "wait 1.1");
		Assert.Equal("Barrel +20", Play.Text("PointsLabel1"));
		Assert.Equal("20", Play.Text("TotalPoints"));
		// The second barrel move adds nothing: the total grows only by the crate's 40, from 20 to
		// 60, and that score takes the second label.
		Play.More("move Barrel 0,0,40", "move Crate 0,0,35", "wait 1.1");
		Assert.Equal("Crate +40", Play.Text("PointsLabel2"));
		Assert.Equal("60", Play.Text("TotalPoints"));
		Assert.Equal(Vector3.zero, Play.Object("PointsLabel1").transform.localPosition);
	}

	[Fact]
	public void MultiplierIsClampedToOneToThree()
	{
		// A multiplier of 7 is clamped to 3, so the barrel gives +30; -2 is clamped to 1, giving
		// +10.
		Play.Run(Full, "pref POINTS_MULTI 7", "load GoatMap", "move Barrel 0,0,35", "wait 1.1");
		Assert.Equal("Barrel +30", Play.Text("PointsLabel1"));
		Play.Run(Full, "pref POINTS_MULTI -2", "load GoatMap", "move Barrel 0,0,35", "wait 1.1");
		Assert.Equal("Barrel +10", Play.Text("PointsLabel1"));
	}

	[Fact]
	public void CollectiblesSoundVanishAndSendTheirMessage()
	{
		string output = Play.Run(Full, "load GoatMap", "touch GOAT Balloon", "wait 0.1");
		Assert.Contains("sound human", output);
		Assert.Equal("Balloon people!", Play.Text("MainText"));
		Assert.DoesNotContain(Host.sceneObjects, g => g.name == "Balloon");
		// Each apple touch plays its own wood sound, so two touches give two lines in a row.
		// Carriage returns are dropped before matching.
		Assert.Contains("sound wood\nsound wood", Play.More("touch GOAT Apple", "touch GOAT Apple").Replace("\r", ""));
	}

	[Fact]
	public void GemsAreSavedAndShownWithTheirTotal()
	{
		// Starting from 4 saved gems, one collected gem saves and shows 5; the two direct addGem
		// calls below raise 4 to 6.
		string output = Play.Run(Full, "pref GEMS 4", "load GoatMap", "touch GOAT Gem", "wait 0.1");
		Assert.Contains("sound gem", output);
		Assert.Equal(5, PlayerPrefs.GetInt("GEMS"));
		Assert.Equal("5", Play.Text("CurrentGems"));
		Assert.Equal("+1 gem", Play.Text("MainText"));
		Play.Run(Full, "pref GEMS 4", "load GoatMap", "call Gem addGem", "call Gem addGem");
		Assert.Equal(6, PlayerPrefs.GetInt("GEMS"));
	}

	[Fact]
	public void MissionCountsGoalsAndSavesTheRecordWhenTimeIsOver()
	{
		// Level2 with LAST_LEVEL 1 keeps its goals under L1_PASSED and its record under
		// RECORD_LEVEL_2.
		Play.Run(Full, "pref MODE MISSION", "pref ADDITIONAL_TIME 3", "pref LAST_LEVEL 1", "load level2", "wait 0.1");
		Assert.Equal("02:14", Play.Text("Timer"));
		// Three apples and two messes pass three goals. The crate's +20 lands on the second label,
		// and the total is 10 + 20 = 30.
		Play.More("touch GOAT Apple", "touch GOAT Apple", "touch GOAT Apple", "move Barrel 0,0,35", "wait 1.1", "move Crate 0,0,35", "wait 1.1");
		Assert.Equal(3, PlayerPrefs.GetInt("L1_PASSED"));
		Assert.Equal("Crate +20", Play.Text("PointsLabel2"));
		Assert.Equal("30", Play.Text("TotalPoints"));
		// After 133 s the timer reaches zero. With no record stored, 30 is saved; sharing is
		// offered, the mission button is off and time is nearly stopped.
		Play.More("wait 133");
		Assert.Equal("00:00", Play.Text("Timer"));
		Assert.Equal("30", Play.Text("RecordValue"));
		Assert.Equal(30, PlayerPrefs.GetInt("RECORD_LEVEL_2"));
		Assert.True(Play.Get<Collider>("ShareTwitterButton").enabled);
		Assert.False(Play.Get<EasyButton>("MissionButton").enabled);
		Assert.True(Time.timeScale < 0.001f);
	}

	[Fact]
	public void MissionGoesOnFromThePassedGoal()
	{
		// With two goals already passed, the barrel adds 10 to the total but no label. The crate
		// then passes goal three and takes the first label.
		Play.Run(Full, "pref MODE MISSION", "pref LAST_LEVEL 0", "pref L0_PASSED 2", "load GoatMap", "move Barrel 0,0,35", "wait 1.1");
		Assert.Equal("", Play.Text("PointsLabel1"));
		Assert.Equal("10", Play.Text("TotalPoints"));
		Play.More("move Crate 0,0,35", "wait 1.1");
		Assert.Equal(3, PlayerPrefs.GetInt("L0_PASSED"));
		Assert.Equal("Crate +30", Play.Text("PointsLabel1"));
	}

	[Fact]
	public void TimeOverWithoutARecordEndsTheMission()
	{
		// Nothing is scored in 120 s, so the stored record of 50 stands. The pause panel with
		// restart shows instead of the record popup.
		Play.Run(Full, "pref MODE MISSION", "pref RECORD_LEVEL_1 50", "load GoatMap", "wait 120");
		Assert.Equal(0f, Play.Get<UIPanel>("RecordPopup").alpha);
		Assert.Equal(1f, Play.Get<UIPanel>("PausePanel").alpha);
		Assert.True(Play.Get<Collider>("RestartButton").enabled);
		Assert.Equal(50, PlayerPrefs.GetInt("RECORD_LEVEL_1"));
	}

	[Fact]
	public void FreePlayHasNoTimerNorMission()
	{
		Play.Run(Full, "pref MODE FREE", "load GoatMap", "touch GOAT Apple", "wait 121");
		Assert.False(Play.Get<UILabel>("Timer").enabled);
		Assert.False(Play.Object("MissionController").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("L0_PASSED"));
		Assert.Equal(1f, Time.timeScale);
		Play.More("call PointController pause", "call PointController closePausePopup", "wait 0.1");
		Assert.True(Play.Get<EasyJoystick>("Joystick").enabled);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseStopsTheClockAndResumeGoesOn()
	{
		Play.Run(Full, "pref MODE MISSION", "load GoatMap", "wait 10");
		Assert.False(Play.Get<Collider>("RestartButton").enabled);
		Play.More("call PointController pause");
		Assert.Equal(1f, Play.Get<UIPanel>("PausePanel").alpha);
		Assert.False(Play.Get<EasyButton>("MissionButton").isActivated);
		Assert.False(Play.Get<EasyJoystick>("Joystick").enabled);
		// The 60 s spent paused are not taken off the clock, so after resuming the timer reads
		// 01:48.
		Play.More("wait 60", "call PointController closePausePopup", "wait 1");
		Assert.Equal(0f, Play.Get<UIPanel>("PausePanel").alpha);
		Assert.True(Play.Get<EasyJoystick>("Joystick").enabled);
		Assert.Equal("01:48", Play.Text("Timer"));
	}

	[Fact]
	public void RestartAndMainMenuWaitThreeSecondsAndSaveTheRecord()
	{
		// The first reset comes 1.2 s after loading, within the three seconds, so the level stays
		// and no record is written.
		Play.Run(Full, "pref LAST_LEVEL 2", "load level3", "move Barrel 0,0,35", "wait 1.1", "call PointController reset", "wait 0.1");
		Assert.Equal("level3", Application.loadedLevelName);
		Assert.False(PlayerPrefs.HasKey("RECORD_LEVEL_3") && PlayerPrefs.GetInt("RECORD_LEVEL_3") > 0);
		// At 3.2 s, reset saves the 10 points as RECORD_LEVEL_3 and clears the total. Escape 3.1 s
		// later goes back to the menu.
		Play.More("wait 2", "call PointController reset", "wait 0.1");
		Assert.Equal(10, PlayerPrefs.GetInt("RECORD_LEVEL_3"));
		Assert.Equal("", Play.Text("TotalPoints"));
		Play.More("wait 3.1", "key Escape");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void FreeEditionRestartsTheFreeMap()
	{
		Play.Run("pref FREE_VERSION TRUE", "load GoatMapFree", "wait 3.1", "call PointController reset", "wait 0.1");
		Assert.Equal("GoatMapFree", Application.loadedLevelName);
		Assert.True(Play.Object("FreeFence"));
	}

	[Fact]
	public void RecordPopupSharesAndCloses()
	{
		// After 121 s of mission the record popup shows, and the tweet carries the 30 points
		// scored.
		Play.Run(Full, "pref MODE MISSION", "load GoatMap", "touch GOAT Apple", "move Bench 0,0,35", "wait 121");
		Assert.Equal(1f, Play.Get<UIPanel>("RecordPopup").alpha);
		string output = Play.More("call PointController shareFacebook", "call PointController shareTwitter");
		Assert.Contains("OpenURL https://www.facebook.com/sharer/sharer.php?", output);
		Assert.Contains("OpenURL https://twitter.com/intent/tweet?text=My%20record%3A%2030%20points%21", output);
		// Closing the popup hides it, turns off its share button and leaves the pause panel shown.
		Play.More("call PointController closePopup");
		Assert.False(Play.Object("RecordPopup").activeSelf);
		Assert.False(Play.Get<Collider>("ShareFacebookButton").enabled);
		Assert.Equal(1f, Play.Get<UIPanel>("PausePanel").alpha);
	}

	[Fact]
	public void MessagesTextsGameOverReviveAndCatapultShot()
	{
		// The gold gain shows in the main text with 12 as the held gold, and the text clears
		// within two seconds.
		Play.Run(Full, "load GoatMap", "call PointController SetCurrentGold 5 12", "wait 0.1");
		Assert.Equal("+5 gold", Play.Text("MainText"));
		Assert.Equal("12", Play.Text("CurrentGold"));
		Play.More("wait 2");
		Assert.Equal("", Play.Text("MainText"));
		// Three gems take the plural form, where a single gem reads '+1 gem'.
		Play.More("call PointController SetCurrentGems 3 9");
		Assert.Equal("+3 gems", Play.Text("MainText"));
		Play.More("call PointController noPass");
		Assert.Equal("No trespassing!", Play.Text("MainText"));
		Play.More("call PointController fuckedUp", "call PointController noPass");
		Assert.Equal("The wall is cursed!", Play.Text("MainText"));
		// Game over offers revive. setRivive false withdraws it, and catapultShot offers it again
		// while turning off the jump button.
		Play.More("call PointController GameOver", "wait 0.1");
		Assert.True(Play.Get<EasyButton>("ReviveButton").enabled);
		Play.More("call PointController setRivive false");
		Assert.False(Play.Get<EasyButton>("ReviveButton").enabled);
		Play.More("call PointController catapultShot");
		Assert.True(Play.Get<EasyButton>("ReviveButton").enabled);
		Assert.False(Play.Get<EasyButton>("JumpButton").enabled);
	}

	[Fact]
	public void SoundAndMusicSettingsSilenceTheGame()
	{
		Assert.Contains("sound metal", Play.Run(Full, "load GoatMap", "touch GOAT Lamp"));
		// With SOUND and MUSIC off, touches print no sound line, the listener is paused and the
		// PointController source is silent.
		Play.Run(Full, "pref SOUND FALSE", "pref MUSIC FALSE", "load GoatMap");
		Assert.DoesNotContain("sound", Play.More("touch GOAT Lamp", "touch GOAT Gem"));
		Assert.True(AudioListener.pause);
		Assert.False(Play.Get<AudioSource>("PointController").isPlaying);
		// With MUSIC on but SOUND off, the listener is unpaused and the PointController source
		// plays unmuted.
		Play.Run(Full, "pref SOUND FALSE", "pref MUSIC TRUE", "load GoatMap");
		Assert.False(AudioListener.pause);
		Assert.False(Play.Get<AudioSource>("PointController").mute);
		Assert.True(Play.Get<AudioSource>("PointController").isPlaying);
	}
}
