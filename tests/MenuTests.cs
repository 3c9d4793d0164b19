/*
 * Drives the menu scene through scripted commands and checks level selection in both editions:
 * goal progress, the free-play and mission popups, delayed scene loading, locked levels with the
 * buy-full offer, and the gem-paid unlock of level three. Each scenario sets prefs, loads the menu
 * and calls ChooseLevel methods. It then checks label texts, popup positions, enabled colliders
 * and buttons, PlayerPrefs and the loaded scene name. As the checks expect, popups are shown at
 * position zero and hidden at y 3000.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	const string Full = "pref FREE_VERSION FALSE";

	[Fact]
	public void LevelSelectShowsProgressOfTheFullEdition()
	{
		// Goals are summed over the levels, 5 + 3 = 8 of 36. The full edition hides BuyFull, and
		// the unlock costs 20 gems.
		string output = Play.Run(Full, "pref L0_PASSED 5", "pref L1_PASSED 3", "load menu");
		Assert.Contains("L0_PASSED Progress: 5", output);
		Assert.Equal("Goals: 8/36", Play.Text("Progress"));
		Assert.False(Play.Object("BuyFull").activeSelf);
		Assert.Equal("20", Play.Text("UnlockLevelsPrice"));
	}

	[Fact]
	public void FreeEditionLooksLockedAndForgetsTheLastLevel()
	{
		// The free edition resets LAST_LEVEL from 2 to 0, shows the lock overlay and sets level
		// 3's texture red to 0.
		string output = Play.Run("pref FREE_VERSION TRUE", "pref LAST_LEVEL 2", "load menu");
		Assert.Equal("Full Version", Play.Text("Progress"));
		Assert.Equal(0, PlayerPrefs.GetInt("LAST_LEVEL"));
		Assert.Equal(Vector3.zero, Play.Object("FreeLocksButtons").transform.localPosition);
		Assert.Equal(0f, Play.Get<UITexture>("Level3Texture").color.r);
		Assert.True(Play.Object("BuyFull").activeSelf);
		// A run with no commands at all is expected to print 'Error, NO KEY'.
		Assert.Contains("Error, NO KEY", Play.Run());
	}

	[Fact]
	public void StartingALevelInFreePlayLoadsIt()
	{
		// Level 2 is stored as LAST_LEVEL 1, and the level buttons are off while its popup is
		// open.
		Play.Run(Full, "load menu", "call ChooseLevel touchLevel2");
		Assert.Equal(1, PlayerPrefs.GetInt("LAST_LEVEL"));
		Assert.True(Play.Get<Collider>("PopupFreePlayButton").enabled);
		Assert.False(Play.Get<Collider>("Level1Button").enabled);
		// freeMode loads the level between 0.9 and 1.1 s later and stores MODE FREE.
		Play.More("call ChooseLevel freeMode", "wait 0.9");
		Assert.Equal("menu", Application.loadedLevelName);
		Play.More("wait 0.2");
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Equal("FREE", PlayerPrefs.GetString("MODE"));
		Assert.Equal("Loading...", Play.Text("MainText"));
	}

	[Fact]
	public void MissionModeStoresTheModeAndPopupClosesOrGoesBack()
	{
		// Closing the popup turns the level buttons back on and its own close button off.
		Play.Run(Full, "load menu", "call ChooseLevel touchLevel1", "call ChooseLevel closePopup");
		Assert.True(Play.Get<Collider>("Level1Button").enabled);
		Assert.False(Play.Get<Collider>("ClosePopupButton").enabled);
		// Mission on level 1 loads GoatMap and stores MODE MISSION.
		Play.More("call ChooseLevel touchLevel1", "call ChooseLevel misssionMode", "wait 1.1");
		Assert.Equal("GoatMap", Application.loadedLevelName);
		Assert.Equal("MISSION", PlayerPrefs.GetString("MODE"));
		// Back with the popup open stays in the menu with the level buttons off. After closePopup
		// they stay on.
		Play.More("load menu", "call ChooseLevel touchLevel1", "call ChooseLevel backButton", "wait 0.1");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.False(Play.Get<Collider>("Level1Button").enabled);
		Play.More("call ChooseLevel closePopup", "call ChooseLevel backButton", "wait 0.1");
		Assert.True(Play.Get<Collider>("Level1Button").enabled);
	}

	[Fact]
	public void FreeEditionLocksLevelsAndOffersTheFullVersion()
	{
		// In the free edition, level 3 is refused with the error sound. The buy-full popup moves
		// to zero, and the back button and lock overlay are turned off.
		string output = Play.Run("pref FREE_VERSION TRUE", "load menu", "call ChooseLevel touchLevel3");
		Assert.Contains("sound error", output);
		Assert.Equal(Vector3.zero, Play.Object("PopupBuyFull").transform.position);
		Assert.False(Play.Get<EasyButton>("BackButton").enable);
		Assert.False(Play.Object("FreeLocksButtons").activeSelf);
		// buyFull prints BuyFull by default but opens the store page on Android.
		Assert.Contains("BuyFull", Play.More("call ChooseLevel buyFull"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", Play.More("platform Android", "call ChooseLevel buyFull"));
		// Closing the buy popup re-enables level 3 and raises the popup to y 3000. Level 4 plays
		// the locked sound.
		Play.More("call ChooseLevel closeBuyFullPopup");
		Assert.True(Play.Get<Collider>("Level3Button").enabled);
		Assert.Equal(3000f, Play.Object("PopupBuyFull").transform.position.y);
		Assert.Contains("sound locked", Play.More("call ChooseLevel touchLevel4"));
		Play.More("call ChooseLevel touchLevel1", "call ChooseLevel freeMode", "wait 1.1");
		Assert.Equal("GoatMapFree", Application.loadedLevelName);
	}

	[Fact]
	public void LevelThreeMissionIsGatedUntilGemsUnlockIt()
	{
		// Seven goals fall 5 short of the 12 that level 3's mission needs, so the lock shows, the
		// error sounds and neither a scene nor MODE is set.
		string output = Play.Run(Full, "pref L0_PASSED 7", "pref GEMS 25", "load menu", "call ChooseLevel touchLevel3", "call ChooseLevel misssionMode", "wait 1.1");
		Assert.Equal("Complete 5 more goals", Play.Text("UnlockRequirements"));
		Assert.Equal(Vector3.zero, Play.Object("LockedMission").transform.localPosition);
		Assert.Contains("sound error", output);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.False(PlayerPrefs.HasKey("MODE"));
		// Unlocking takes the 20-gem price from 25, leaving 5, and hides the lock. Mission mode
		// then loads level3.
		Assert.Contains("sound cash", Play.More("call ChooseLevel unlockAllLevels"));
		Assert.Equal(5, PlayerPrefs.GetInt("GEMS"));
		Assert.Equal(3000f, Play.Object("LockedMission").transform.localPosition.y);
		Play.More("call ChooseLevel misssionMode", "wait 1.1");
		Assert.Equal("level3", Application.loadedLevelName);
	}

	[Fact]
	public void TwelveGoalsOpenLevelThreeWithoutGems()
	{
		// Seven goals on level 1 plus 5 on level 3 make 12, so the lock stays hidden.
		// UNLOCK_ALL_LEVELS 1 opens it even without those 5.
		Play.Run(Full, "pref L0_PASSED 7", "pref L2_PASSED 5", "load menu", "call ChooseLevel touchLevel3");
		Assert.Equal(3000f, Play.Object("LockedMission").transform.localPosition.y);
		Play.More("pref UNLOCK_ALL_LEVELS 1", "pref L2_PASSED 0", "load menu", "call ChooseLevel touchLevel3");
		Assert.Equal(3000f, Play.Object("LockedMission").transform.localPosition.y);
	}

	[Fact]
	public void UnlockWithTooFewGemsShowsNoCashThenTheBuyPanel()
	{
		// With 19 gems, one short of 20, nothing is taken, and the no-cash popup shows over
		// disabled level buttons.
		Play.Run(Full, "pref GEMS 19", "load menu", "call ChooseLevel touchLevel3", "call ChooseLevel unlockAllLevels");
		Assert.Equal(19, PlayerPrefs.GetInt("GEMS"));
		Assert.Equal(Vector3.zero, Play.Object("NoCashPopup").transform.localPosition);
		Assert.False(Play.Get<Collider>("Level1Button").enabled);
		// openBuyPanel swaps it for the buy-gems popup at local position (0, 0, 1). closeBuyPanel
		// hides that popup and turns the level buttons back on.
		Play.More("call ChooseLevel openBuyPanel");
		Assert.Equal(Vector3.forward, Play.Object("BuyGemsPopup").transform.localPosition);
		Assert.Equal(3000f, Play.Object("NoCashPopup").transform.localPosition.y);
		Play.More("call ChooseLevel closeBuyPanel");
		Assert.True(Play.Get<Collider>("Level1Button").enabled);
		Assert.Equal(3000f, Play.Object("BuyGemsPopup").transform.localPosition.y);
	}
}
