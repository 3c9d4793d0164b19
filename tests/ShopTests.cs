/*
 * Checks the shop menu against saved prefs. Each test seeds prefs with pref commands, loads the
 * menu, and calls Shop actions by name. It then reads labels, textures and prefs back. Gems pay
 * for everything: a purchase that goes through prints the cash sound, and a refused one prints the
 * error sound and leaves GEMS unchanged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	static string Price(string item)
	{
		// Reads the label of the child named Gems under the given buy button; First throws if
		// there is no such child.
		return Play.Object(item).transform.Cast<Transform>().First(t => t.name == "Gems").GetComponent<UILabel>().text;
	}

	[Fact]
	public void ShopShowsSavedPurchasesAndTotals()
	{
		// Level 2 of additional time shows +15s with a price of 20, and gold multiplier level 2
		// shows the second-tier price of 150.
		Play.Run("pref REMOVE_ADS 1", "pref GOLD_MULTI 2", "pref POINTS_MULTI 3", "pref DISCO_GOAT 0", "pref ADDITIONAL_TIME 2", "pref GEMS 40", "pref MONEY 7", "load menu");
		Assert.Equal("equiped", Play.Text("RemoveAdsState"));
		Assert.Equal("150", Price("BuyGold"));
		Assert.Equal("equiped", Play.Text("PointsState"));
		Assert.Equal("not equiped", Play.Text("DiscoGoatState"));
		Assert.Equal("550", Price("BuyGiantGoat"));
		Assert.Equal("20", Price("BuyAdditionalTime"));
		Assert.Equal("+ 15s", Play.Text("AdditionalTimeValue"));
		Assert.Equal("40", Play.Text("GemsTotal"));
		Assert.Equal("7", Play.Text("MoneyTotal"));
		// Single throws unless the button has exactly one child; with REMOVE_ADS set, its label is
		// empty.
		Assert.Equal("", Play.Object("BuyRemoveAds").transform.Cast<Transform>().Single().GetComponent<UILabel>().text);
	}

	[Fact]
	public void UpgradesAreBoughtWithGems()
	{
		// Four purchases costing 30, 20, 250 and 125 take 1000 gems down to 575, and the points
		// multiplier goes to 2.
		string output = Play.Run("pref GEMS 1000", "load menu", "call Shop RemoveAds", "call Shop UnlockAllLevels", "call Shop InfiniteGravityGun", "call Shop PointsMultiplier", "wait 0.1");
		Assert.Contains("sound cash", output);
		Assert.Equal(1000 - 30 - 20 - 250 - 125, PlayerPrefs.GetInt("GEMS"));
		Assert.Equal(1, PlayerPrefs.GetInt("REMOVE_ADS"));
		Assert.Equal(1, PlayerPrefs.GetInt("UNLOCK_ALL_LEVELS"));
		Assert.Equal(1, PlayerPrefs.GetInt("INFINITE_GRAVITY_GUN"));
		Assert.Equal(2, PlayerPrefs.GetInt("POINTS_MULTI"));
		Assert.Equal("equiped", Play.Text("InfiniteGravityGunState"));
		Assert.Equal("575", Play.Text("GemsTotal"));
		// Once REMOVE_ADS is saved, asking for an interstitial prints nothing about one; buying it
		// again is refused and costs nothing.
		Assert.DoesNotContain("interstitial", Play.Capture(AdMobController.Instance.showIntersitial));
		Assert.Contains("sound error", Play.More("call Shop RemoveAds"));
		Assert.Equal(575, PlayerPrefs.GetInt("GEMS"));
	}

	[Fact]
	public void MultipliersGoThroughTwoPriceTiersInOrder()
	{
		// The first gold tier costs 50 and the second 150, so 200 gems end at exactly 0. After
		// that the multiplier is at its top of 3, and another call is refused.
		Play.Run("pref GEMS 200", "load menu", "call Shop GoldMultiplier");
		Assert.Equal(2, PlayerPrefs.GetInt("GOLD_MULTI"));
		Assert.Equal("150", Price("BuyGold"));
		Assert.Same(Play.Get<BuyStuffPanel>("Shop").GoldMultiplier_X3, Play.Get<UITexture>("GoldMultiplier").mainTexture);
		Play.More("call Shop GoldMultiplier");
		Assert.Equal(3, PlayerPrefs.GetInt("GOLD_MULTI"));
		Assert.Equal(0, PlayerPrefs.GetInt("GEMS"));
		Assert.Contains("sound error", Play.More("call Shop GoldMultiplier"));
		Assert.Equal("equiped", Play.Text("GoldState"));
	}

	[Fact]
	public void TooFewGemsShowTheNoCoinsPanel()
	{
		// 49 gems is one short of the first tier, so no GOLD_MULTI key is written at all.
		string output = Play.Run("pref GEMS 49", "load menu", "call Shop GoldMultiplier");
		Assert.Contains("sound error", output);
		Assert.True(Play.Object("NoCoinsPanel").activeSelf);
		Assert.Equal(49, PlayerPrefs.GetInt("GEMS"));
		Assert.False(PlayerPrefs.HasKey("GOLD_MULTI"));
	}

	[Theory]
	[InlineData("DiscoGoat", "DISCO_GOAT", 10)]
	[InlineData("FlappyGoat", "FLAPPY_GOAT", 350)]
	[InlineData("GiantGoat", "GIANT_GOAT", 550)]
	public void GoatModesAreBoughtThenEquippedAndUnequipped(string item, string key, int price)
	{
		// The first call buys for the item's price; later calls only toggle the key between 0 and
		// 1 and charge nothing.
		Play.Run("pref GEMS 600", "load menu", "call Shop " + item);
		Assert.Equal(600 - price, PlayerPrefs.GetInt("GEMS"));
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		Play.More("call Shop " + item);
		Assert.Equal(0, PlayerPrefs.GetInt(key));
		Assert.Equal("not equiped", Play.Text(item + "State"));
		Play.More("call Shop " + item);
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		Assert.Equal("equiped", Play.Text(item + "State"));
		Assert.Equal(600 - price, PlayerPrefs.GetInt("GEMS"));
	}

	[Fact]
	public void AdditionalTimeDoublesItsPrice()
	{
		// Prices double per level: 5 takes 20 gems to 15, then 10 takes 15 to 5, and the next
		// price of 20 is refused.
		Play.Run("pref GEMS 20", "load menu", "call Shop AdditionalTime");
		Assert.Equal(15, PlayerPrefs.GetInt("GEMS"));
		Assert.Equal(1, PlayerPrefs.GetInt("ADDITIONAL_TIME"));
		Assert.Equal("10", Price("BuyAdditionalTime"));
		Assert.Equal("+ 10s", Play.Text("AdditionalTimeValue"));
		Play.More("call Shop AdditionalTime");
		Assert.Equal(5, PlayerPrefs.GetInt("GEMS"));
		Assert.Equal("20", Price("BuyAdditionalTime"));
		Assert.Contains("sound error", Play.More("call Shop AdditionalTime"));
		Assert.Equal(2, PlayerPrefs.GetInt("ADDITIONAL_TIME"));
	}

	[Fact]
	public void HatsAreCycledBoughtAndSaved()
	{
		// The cap costs 5, leaving 12 - 5 = 7 gems. It is saved as the current hat and its buy
		// button hides.
		Play.Run("pref GEMS 12", "load menu");
		Assert.Equal("none", Play.Text("HatName"));
		Play.More("call Shop changeHat");
		Assert.Equal("cap", Play.Text("HatName"));
		Assert.Equal("5", Play.Text("HatPrice"));
		Assert.True(Play.Object("cap(Clone)").activeInHierarchy);
		Assert.Equal(Play.Object("HatPosition").transform.position, Play.Object("cap(Clone)").transform.position);
		Assert.True(Play.Object("BuyHatButton").activeSelf);
		Play.More("call Shop buyHat");
		Assert.Equal(7, PlayerPrefs.GetInt("GEMS"));
		Assert.Equal(1, PlayerPrefs.GetInt("HAT_cap"));
		Assert.Equal("cap", PlayerPrefs.GetString("CURRENT_HAT_NAME"));
		Assert.False(Play.Object("BuyHatButton").activeSelf);
		Play.More("call Shop changeHat");
		// Buying the next hat with 7 gems is refused. saveHat then shows the saved cap again, and
		// the choice survives reloading the menu.
		Assert.Contains("sound error", Play.More("call Shop buyHat"));
		Play.More("call Shop saveHat");
		Assert.Equal("cap", Play.Text("HatName"));
		Play.More("load menu");
		Assert.Equal("cap", Play.Text("HatName"));
		Assert.False(Play.Object("BuyHatButton").activeSelf);
	}

	[Fact]
	public void HatCycleEndsWithNoneAndWraps()
	{
		Play.Run("load menu");
		// From none, nine changes reach bunny and the tenth wraps to none, which is saved as -1.
		// The next change gives cap.
		for (int i = 0; i < 9; i++) Play.More("call Shop changeHat");
		Assert.Equal("bunny", Play.Text("HatName"));
		Play.More("call Shop changeHat", "call Shop saveHat");
		Assert.Equal("none", Play.Text("HatName"));
		Assert.False(Play.Object("BuyHatButton").activeSelf);
		Assert.Equal(-1, PlayerPrefs.GetInt("CURRENT_HAT"));
		Play.More("call Shop changeHat");
		Assert.Equal("cap", Play.Text("HatName"));
	}
}
