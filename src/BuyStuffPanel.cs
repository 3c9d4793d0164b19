/*
 * Runs the gem shop panel: it loads purchase states from PlayerPrefs, shows a price or an equip
 * label on each shop entry, and lets buttons spend gems on upgrades, goat cosmetics, extra time
 * and hats. Start reads the saved states, caches each entry's "Gems" price label, then calls
 * refreshUpgrades and updateResources in that order. Each purchase handler checks the cached
 * currentGems, writes the new gem total and state to PlayerPrefs, redraws the entries, asks
 * GoatCustomization to refresh its display and re-reads the cached balances. Hats are browsed by
 * stepping currentHat through the Hats array, with -1 meaning no hat.
 */
using UnityEngine;

public class BuyStuffPanel : MonoBehaviour {
	
	private string NOT_EQUIPPED = "not equiped";
	private string EQUIPPED = "equiped";
	
	
	/// <summary>
	/// Prices in gems. ADDITIONAL_TIME is recomputed from ADDITIONAL_TIME_STATE in refreshUpgrades,
	/// so its starting value of 5 matches state 0 only.
	/// </summary>
	private int REMOVE_ADS = 30;
	private int DOUBLE_GOLD = 50;	
	private int TRIPLE_GOLD = 150;	
	private int DOUBLE_POINTS = 125;	
	private int TRIPLE_POINTS = 450;
	public const int UNLOCK_ALL_LEVELS = 20;	
	private int DISCO_GOAT = 10;	
	private int INFINITE_GRAVITY_GUN = 250;
	private int FLAPPY_GOAT = 350;
	private int GIANT_GOAT = 550;
	private int ADDITIONAL_TIME = 5;
	/// <summary>
	/// Number of extra-time purchases so far. Each purchase adds 5 seconds to the shown bonus and
	/// doubles the next price.
	/// </summary>
	private int ADDITIONAL_TIME_STATE = 0;
	
	/// <summary>
	/// Ownership states: -1 means not bought. The goat cosmetics also use 0 for owned but
	/// unequipped and 1 for equipped, while remove-ads and unlock-all-levels go straight from -1 to
	/// 1.
	/// </summary>
	private int REMOVE_ADS_STATE = -1;
	/// <summary>
	/// Multiplier tiers: 1 offers the double upgrade, 2 means double is owned and offers triple,
	/// and 3 means triple is owned with nothing left to buy.
	/// </summary>
	private int GOLD_STATE = 1;
	private int POINTS_STATE = 1;
	private int UNLOCK_ALL_LEVELS_STATE = -1;
	private int DISCO_GOAT_STATE = -1;
	private int INFINITE_GRAVITY_GUN_STATE = -1;
	private int FLAPPY_GOAT_STATE = -1;
	private int GIANT_GOAT_STATE = -1;
	
	/// <summary>
	/// When set, Start deletes the saved upgrade keys instead of loading them, so the panel opens
	/// with the defaults above. Gem, gold and hat keys are left alone.
	/// </summary>
	public bool TEST_PLAYERPREFS;
	
	public AudioClip ErrorSound;
	public AudioClip CashSound;
	
	private bool PayWithGems = true;
	
	private Color GemColor = new Color(0.0f, 0.0f, 0.0f);
	private Color GoldColor = new Color(0.0f, 0.0f, 0.0f);
	
	public Transform BuyRemoveAds;
	public Transform BuyGold;
	public Transform BuyPoints;
	public Transform BuyUnlockAllLevels;
	public Transform BuyDiscoGoat;
	public Transform BuyInfiniteGravityGun;
	public Transform BuyFlappyGoat;
	public Transform BuyGiantGoat;
	public Transform BuyAdditionalTime;
	
	public UILabel BuyRemoveAds_EquipState;
	public UILabel BuyGold_EquipState;
	public UILabel BuyPoints_EquipState;
	public UILabel BuyUnlockAllLevels_EquipState;
	public UILabel BuyDiscoGoat_EquipState;
	public UILabel BuyInfiniteGravityGun_EquipState;
	public UILabel BuyFlappyGoat_EquipState;
	public UILabel BuyGiantGoat_EquipState;
	public UILabel BuyAdditionalTime_EquipState;
	
	private UILabel RemoveAdsLabel, GoldLabel, PointsLabel, UnlockAllLevelsLabel, DiscoGoatLabel, InfiniteGravityGunLabel, FlappyGoatLabel, GiantGoatLabel, AdditionalTimeLabel;
	
	public UILabel AdditionalTimeValue;
	
	public UITexture GoldMultiplierTexture, PointMultiplierTexture;
	public Texture2D PointMultiplier_X3, GoldMultiplier_X3;
	
	void Start() {
		
		if(TEST_PLAYERPREFS == false) {
			if(PlayerPrefs.HasKey("REMOVE_ADS")) {
				REMOVE_ADS_STATE = PlayerPrefs.GetInt("REMOVE_ADS");
			}
			if(PlayerPrefs.HasKey("GOLD_MULTI")) {
				GOLD_STATE = PlayerPrefs.GetInt("GOLD_MULTI");
			}
			if(PlayerPrefs.HasKey("POINTS_MULTI")) {
				POINTS_STATE = PlayerPrefs.GetInt("POINTS_MULTI");
			}
			if(PlayerPrefs.HasKey("UNLOCK_ALL_LEVELS")) {
				UNLOCK_ALL_LEVELS_STATE = PlayerPrefs.GetInt("UNLOCK_ALL_LEVELS");
			}
			if(PlayerPrefs.HasKey("DISCO_GOAT")) {
				DISCO_GOAT_STATE = PlayerPrefs.GetInt("DISCO_GOAT");
			}
			if(PlayerPrefs.HasKey("INFINITE_GRAVITY_GUN")) {
				INFINITE_GRAVITY_GUN_STATE = PlayerPrefs.GetInt("INFINITE_GRAVITY_GUN");
			}
			if(PlayerPrefs.HasKey("FLAPPY_GOAT")) {
				FLAPPY_GOAT_STATE = PlayerPrefs.GetInt("FLAPPY_GOAT");
			}
			if(PlayerPrefs.HasKey("GIANT_GOAT")) {
				GIANT_GOAT_STATE = PlayerPrefs.GetInt("GIANT_GOAT");
			}
			if(PlayerPrefs.HasKey("ADDITIONAL_TIME")) {
				ADDITIONAL_TIME_STATE = PlayerPrefs.GetInt("ADDITIONAL_TIME");
			}
			// Loaded here so that refreshUpgrades, which ends by calling changeHat, shows the
			// stored hat.
			if(PlayerPrefs.HasKey("CURRENT_HAT")) {
				currentHat = PlayerPrefs.GetInt("CURRENT_HAT");
			}
		} else {
			PlayerPrefs.DeleteKey("REMOVE_ADS");
			PlayerPrefs.DeleteKey("GOLD_MULTI");
			PlayerPrefs.DeleteKey("POINTS_MULTI");
			PlayerPrefs.DeleteKey("UNLOCK_ALL_LEVELS");
			PlayerPrefs.DeleteKey("DISCO_GOAT");
			PlayerPrefs.DeleteKey("INFINITE_GRAVITY_GUN");
			PlayerPrefs.DeleteKey("FLAPPY_GOAT");
			PlayerPrefs.DeleteKey("GIANT_GOAT");
			PlayerPrefs.DeleteKey("ADDITIONAL_TIME");
		}
		
		// Each shop entry needs a direct child named "Gems" that carries a UILabel. These cached
		// labels show the prices, so they must be found before refreshUpgrades runs.
		foreach(Transform t in BuyRemoveAds) {
			if(t.name == "Gems") {
				RemoveAdsLabel = t.GetComponent<UILabel>();
			}
		}
		foreach(Transform t in BuyGold) {
			if(t.name == "Gems") {
				GoldLabel = t.GetComponent<UILabel>();
			}
		}
		foreach(Transform t in BuyPoints) {
			if(t.name == "Gems") {
				PointsLabel = t.GetComponent<UILabel>();
			}
		}
		foreach(Transform t in BuyUnlockAllLevels) {
			if(t.name == "Gems") {
				UnlockAllLevelsLabel = t.GetComponent<UILabel>();
			}
		}
		foreach(Transform t in BuyDiscoGoat) {
			if(t.name == "Gems") {
				DiscoGoatLabel = t.GetComponent<UILabel>();
			}
		}
		foreach(Transform t in BuyInfiniteGravityGun) {
			if(t.name == "Gems") {
				InfiniteGravityGunLabel = t.GetComponent<UILabel>();
			}
		}
		foreach(Transform t in BuyFlappyGoat) {
			if(t.name == "Gems") {
				FlappyGoatLabel = t.GetComponent<UILabel>();
			}
		}
		foreach(Transform t in BuyGiantGoat) {
			if(t.name == "Gems") {
				GiantGoatLabel = t.GetComponent<UILabel>();
			}
		}
		foreach(Transform t in BuyAdditionalTime) {
			if(t.name == "Gems") {
				AdditionalTimeLabel = t.GetComponent<UILabel>();
			}
		}
		
		// refreshUpgrades needs the labels found above. updateResources then fills currentGems, so
		// the purchase handlers compare against the saved balance.
		refreshUpgrades();
		updateResources();
		
	}
	
	private int currentGold;
	private int currentGems;
	
	/// <summary>
	/// Caches the gold and gem balances from PlayerPrefs, reading 0 for a missing key. Every
	/// successful purchase calls it after writing GEMS, so the next check uses the new total.
	/// </summary>
	public void updateResources() {
		
		currentGold = PlayerPrefs.GetInt("MONEY");
		currentGems = PlayerPrefs.GetInt("GEMS");
		
	}
	
	/// <summary>
	/// Redraws every entry from the state fields. An unbought entry shows its price in the "Gems"
	/// label; an owned one loses all children except "Buy" and gets an equip text.
	/// </summary>
	private void refreshUpgrades() {
		if(REMOVE_ADS_STATE == -1) {
			RemoveAdsLabel.text = REMOVE_ADS.ToString();
		} else {
			destroyChildren(BuyRemoveAds);
			BuyRemoveAds_EquipState.text = EQUIPPED;
		}
		// Example: GOLD_STATE 2 shows 150 and the x3 texture, offering the triple upgrade. State 3
		// keeps the x3 texture and marks the entry equipped.
		if(GOLD_STATE == 1) {
			GoldLabel.text = DOUBLE_GOLD.ToString();
		} else if(GOLD_STATE == 2) {
			GoldLabel.text = TRIPLE_GOLD.ToString();
			GoldMultiplierTexture.mainTexture = GoldMultiplier_X3;
		} else {
			GoldMultiplierTexture.mainTexture = GoldMultiplier_X3;
			destroyChildren(BuyGold);
			BuyGold_EquipState.text = EQUIPPED;
		}
		if(POINTS_STATE == 1) {
			PointsLabel.text = DOUBLE_POINTS.ToString();
		} else if(POINTS_STATE == 2) {
			PointsLabel.text = TRIPLE_POINTS.ToString();
			PointMultiplierTexture.mainTexture = PointMultiplier_X3;
		} else {
			PointMultiplierTexture.mainTexture = PointMultiplier_X3;
			destroyChildren(BuyPoints);
			BuyPoints_EquipState.text = EQUIPPED;
		}
		if(UNLOCK_ALL_LEVELS_STATE == -1) {
			UnlockAllLevelsLabel.text = UNLOCK_ALL_LEVELS.ToString();
		} else {
			destroyChildren(BuyUnlockAllLevels);
			BuyUnlockAllLevels_EquipState.text = EQUIPPED;
		}
		if(DISCO_GOAT_STATE == -1) {
			DiscoGoatLabel.text = DISCO_GOAT.ToString();
		} else if(DISCO_GOAT_STATE == 0) {
			destroyChildren(BuyDiscoGoat);
			BuyDiscoGoat_EquipState.text = NOT_EQUIPPED;
		} else {
			destroyChildren(BuyDiscoGoat);
			BuyDiscoGoat_EquipState.text = EQUIPPED;
		}
		if(INFINITE_GRAVITY_GUN_STATE == -1) {
			InfiniteGravityGunLabel.text = INFINITE_GRAVITY_GUN.ToString();
		} else if(INFINITE_GRAVITY_GUN_STATE == 0) {
			destroyChildren(BuyInfiniteGravityGun);
			BuyInfiniteGravityGun_EquipState.text = NOT_EQUIPPED;
		} else {
			destroyChildren(BuyInfiniteGravityGun);
			BuyInfiniteGravityGun_EquipState.text = EQUIPPED;
		}
		if(FLAPPY_GOAT_STATE == -1) {
			FlappyGoatLabel.text = FLAPPY_GOAT.ToString();
		} else if(FLAPPY_GOAT_STATE == 0) {
			destroyChildren(BuyFlappyGoat);
			BuyFlappyGoat_EquipState.text = NOT_EQUIPPED;
		} else {
			destroyChildren(BuyFlappyGoat);
			BuyFlappyGoat_EquipState.text = EQUIPPED;
		}
		if(GIANT_GOAT_STATE == -1) {
			GiantGoatLabel.text = GIANT_GOAT.ToString();
		} else if(GIANT_GOAT_STATE == 0) {
			destroyChildren(BuyGiantGoat);
			BuyGiantGoat_EquipState.text = NOT_EQUIPPED;
		} else {
			destroyChildren(BuyGiantGoat);
			BuyGiantGoat_EquipState.text = EQUIPPED;
		}
		// The price doubles with each purchase while the displayed bonus grows by 5 seconds each
		// time. For example, state 0 costs 5 and shows "+ 5s"; state 2 costs 20 and shows "+ 15s".
		ADDITIONAL_TIME = (int)(Mathf.Pow(2, ADDITIONAL_TIME_STATE) * 5);
		AdditionalTimeLabel.text = ADDITIONAL_TIME.ToString();
		AdditionalTimeValue.text = "+ " + ((ADDITIONAL_TIME_STATE + 1)*5) + "s";
		// changeHat increments before it shows a hat, so stepping back first makes it redisplay
		// the same hat instead of advancing to the next one.
		currentHat--;
		changeHat();
	}
	
	/// <summary>
	/// Clears an entry after purchase: every child except the one named "Buy" is destroyed, and the
	/// Buy child is kept with its label text emptied.
	/// </summary>
	private void destroyChildren(Transform parent) {
		
		foreach(Transform t in parent) {
			if(t.name != "Buy") {
				Destroy(t.gameObject);
			} else {
				t.GetComponent<UILabel>().text = string.Empty;
			}
		}
		
	}
	
	/// <summary>
	/// All the purchase handlers below follow this pattern. An unbought item with enough cached
	/// gems plays the cash sound, writes the reduced GEMS and the new state, then redraws. Too few
	/// gems plays the error sound and opens GoatCustomization's no-coins panel. An owned item only
	/// plays the error sound.
	/// </summary>
	public void RemoveAds() {
		print("RemoveAds");
		if(REMOVE_ADS_STATE == -1) {
			if(currentGems >= REMOVE_ADS) {
				NGUITools.PlaySound(CashSound);
				PlayerPrefs.SetInt("GEMS", currentGems-REMOVE_ADS);
				REMOVE_ADS_STATE = 1;
				PlayerPrefs.SetInt("REMOVE_ADS", REMOVE_ADS_STATE);
				// Ads are switched off right away as well as being saved.
				AdMobController.Instance.toggleAds(false);
				refreshUpgrades();
				refreshResources();
				// This must come after the GEMS write. Otherwise currentGems would keep the old
				// balance and the next purchase would be checked and charged against it.
				updateResources();
			} else {
				NGUITools.PlaySound(ErrorSound);
				GoatCustomization.showNoCoinsPanel();
			}
		} else {
			NGUITools.PlaySound(ErrorSound);
		}
	}
	
	/// <summary>
	/// Two-step upgrade. From tier 1 it charges DOUBLE_GOLD and moves to tier 2; from tier 2 it
	/// charges TRIPLE_GOLD and moves to tier 3. At tier 3 it only plays the error sound.
	/// </summary>
	public void GoldMultiplier() {
		print("GoldMultiplier");
		if(GOLD_STATE == 1) {
			if(currentGems >= DOUBLE_GOLD) {
				NGUITools.PlaySound(CashSound);
				PlayerPrefs.SetInt("GEMS", currentGems-DOUBLE_GOLD);
				GOLD_STATE = 2;
				PlayerPrefs.SetInt("GOLD_MULTI", GOLD_STATE);
				refreshUpgrades();
				refreshResources();
				updateResources();
			} else {
				NGUITools.PlaySound(ErrorSound);
				GoatCustomization.showNoCoinsPanel();
			}
		} else if(GOLD_STATE == 2) {
			if(currentGems >= TRIPLE_GOLD) {
				NGUITools.PlaySound(CashSound);
				PlayerPrefs.SetInt("GEMS", currentGems-TRIPLE_GOLD);
				GOLD_STATE = 3;
				PlayerPrefs.SetInt("GOLD_MULTI", GOLD_STATE);
				refreshUpgrades();
				refreshResources();
				updateResources();
			} else {
				NGUITools.PlaySound(ErrorSound);
				GoatCustomization.showNoCoinsPanel();
			}
		} else {
			NGUITools.PlaySound(ErrorSound);
		}
	}
	
	/// <summary>
	/// Uses the same tier steps as GoldMultiplier, with DOUBLE_POINTS and TRIPLE_POINTS as the
	/// prices.
	/// </summary>
	public void PointsMultiplier() {
		print("PointsMultiplier");
		if(POINTS_STATE == 1) {
			if(currentGems >= DOUBLE_POINTS) {
				NGUITools.PlaySound(CashSound);
				PlayerPrefs.SetInt("GEMS", currentGems-DOUBLE_POINTS);
				POINTS_STATE = 2;
				PlayerPrefs.SetInt("POINTS_MULTI", POINTS_STATE);
				refreshUpgrades();
				refreshResources();
				updateResources();
			} else {
				NGUITools.PlaySound(ErrorSound);
				GoatCustomization.showNoCoinsPanel();
			}
		} else if(POINTS_STATE == 2) {
			if(currentGems >= TRIPLE_POINTS) {
				NGUITools.PlaySound(CashSound);
				PlayerPrefs.SetInt("GEMS", currentGems-TRIPLE_POINTS);
				POINTS_STATE = 3;
				PlayerPrefs.SetInt("POINTS_MULTI", POINTS_STATE);
				refreshUpgrades();
				refreshResources();
				updateResources();
			} else {
				NGUITools.PlaySound(ErrorSound);
				GoatCustomization.showNoCoinsPanel();
			}
		} else {
			NGUITools.PlaySound(ErrorSound);
		}
	}
	
	public void UnlockAllLevels() {
		print("UnlockAllLevels");
		if(UNLOCK_ALL_LEVELS_STATE == -1) {
			if(currentGems >= UNLOCK_ALL_LEVELS) {
				NGUITools.PlaySound(CashSound);
				PlayerPrefs.SetInt("GEMS", currentGems-UNLOCK_ALL_LEVELS);
				UNLOCK_ALL_LEVELS_STATE = 1;
				PlayerPrefs.SetInt("UNLOCK_ALL_LEVELS", UNLOCK_ALL_LEVELS_STATE);
				refreshUpgrades();
				refreshResources();
				updateResources();
			} else {
				NGUITools.PlaySound(ErrorSound);
				GoatCustomization.showNoCoinsPanel();
			}
		} else {
			NGUITools.PlaySound(ErrorSound);
		}
	}
	
	/// <summary>
	/// After the first purchase, further clicks toggle the state between 0 and 1 without charging,
	/// saving the choice and redrawing the equip label.
	/// </summary>
	public void DiscoGoat() {
		print("DiscoGoat");
		if(DISCO_GOAT_STATE == -1) {
			if(currentGems >= DISCO_GOAT) {
				NGUITools.PlaySound(CashSound);
				PlayerPrefs.SetInt("GEMS", currentGems-DISCO_GOAT);
				DISCO_GOAT_STATE = 1;
				PlayerPrefs.SetInt("DISCO_GOAT", DISCO_GOAT_STATE);
				refreshUpgrades();
				refreshResources();
				updateResources();
			} else {
				NGUITools.PlaySound(ErrorSound);
				GoatCustomization.showNoCoinsPanel();
			}
		} else if(DISCO_GOAT_STATE == 0) {
			DISCO_GOAT_STATE = 1;
			PlayerPrefs.SetInt("DISCO_GOAT", DISCO_GOAT_STATE);
			refreshUpgrades();
		} else if(DISCO_GOAT_STATE == 1) {
			DISCO_GOAT_STATE = 0;
			PlayerPrefs.SetInt("DISCO_GOAT", DISCO_GOAT_STATE);
			refreshUpgrades();
		} else {
			NGUITools.PlaySound(ErrorSound);
		}
	}
	
	/// <summary>
	/// Unlike the other goat items this has no toggle: once it is bought, clicks only play the
	/// error sound.
	/// </summary>
	public void InfiniteGravityGun() {
		print("InfiniteGravityGun");
		if(INFINITE_GRAVITY_GUN_STATE == -1) {
			if(currentGems >= INFINITE_GRAVITY_GUN) {
				NGUITools.PlaySound(CashSound);
				PlayerPrefs.SetInt("GEMS", currentGems-INFINITE_GRAVITY_GUN);
				INFINITE_GRAVITY_GUN_STATE = 1;
				PlayerPrefs.SetInt("INFINITE_GRAVITY_GUN", INFINITE_GRAVITY_GUN_STATE);
				refreshUpgrades();
				refreshResources();
				updateResources();
			} else {
				NGUITools.PlaySound(ErrorSound);
				GoatCustomization.showNoCoinsPanel();
			}
		} else {
			NGUITools.PlaySound(ErrorSound);
		}
	}
	
	/// <summary>
	/// Same buy-then-toggle behaviour as DiscoGoat.
	/// </summary>
	public void FlappyGoat() {
		print("FlappyGoat");
		if(FLAPPY_GOAT_STATE == -1) {
			if(currentGems >= FLAPPY_GOAT) {
				NGUITools.PlaySound(CashSound);
				PlayerPrefs.SetInt("GEMS", currentGems-FLAPPY_GOAT);
				FLAPPY_GOAT_STATE = 1;
				PlayerPrefs.SetInt("FLAPPY_GOAT", FLAPPY_GOAT_STATE);
				refreshUpgrades();
				refreshResources();
				updateResources();
			} else {
				NGUITools.PlaySound(ErrorSound);
				GoatCustomization.showNoCoinsPanel();
			}
		} else if(FLAPPY_GOAT_STATE == 0) {
			FLAPPY_GOAT_STATE = 1;
			PlayerPrefs.SetInt("FLAPPY_GOAT", FLAPPY_GOAT_STATE);
			refreshUpgrades();
		} else if(FLAPPY_GOAT_STATE == 1) {
			FLAPPY_GOAT_STATE = 0;
			PlayerPrefs.SetInt("FLAPPY_GOAT", FLAPPY_GOAT_STATE);
			refreshUpgrades();
		} else {
			NGUITools.PlaySound(ErrorSound);
		}
	}
	
	/// <summary>
	/// Same buy-then-toggle behaviour as DiscoGoat.
	/// </summary>
	public void GiantGoat() {
		print("GiantGoat");
		if(GIANT_GOAT_STATE == -1) {
			if(currentGems >= GIANT_GOAT) {
				NGUITools.PlaySound(CashSound);
				PlayerPrefs.SetInt("GEMS", currentGems-GIANT_GOAT);
				GIANT_GOAT_STATE = 1;
				PlayerPrefs.SetInt("GIANT_GOAT", GIANT_GOAT_STATE);
				refreshUpgrades();
				refreshResources();
				updateResources();
			} else {
				NGUITools.PlaySound(ErrorSound);
				GoatCustomization.showNoCoinsPanel();
			}
		} else if(GIANT_GOAT_STATE == 0) {
			GIANT_GOAT_STATE = 1;
			PlayerPrefs.SetInt("GIANT_GOAT", GIANT_GOAT_STATE);
			refreshUpgrades();
		} else if(GIANT_GOAT_STATE == 1) {
			GIANT_GOAT_STATE = 0;
			PlayerPrefs.SetInt("GIANT_GOAT", GIANT_GOAT_STATE);
			refreshUpgrades();
		} else {
			NGUITools.PlaySound(ErrorSound);
		}
	}
	
	/// <summary>
	/// A repeatable purchase with no top state. The price and bonus labels are updated in place
	/// rather than through refreshUpgrades.
	/// </summary>
	public void AdditionalTime() {
		print("AdditionalTime");
		if(currentGems >= ADDITIONAL_TIME) {
			NGUITools.PlaySound(CashSound);
			PlayerPrefs.SetInt("GEMS", currentGems-ADDITIONAL_TIME);
			ADDITIONAL_TIME_STATE++;
			PlayerPrefs.SetInt("ADDITIONAL_TIME", ADDITIONAL_TIME_STATE);
			// Doubling keeps the price equal to 5 × 2^state, the same value refreshUpgrades
			// computes. For example, after the second purchase the state is 2 and the price is 20.
			ADDITIONAL_TIME *= 2;
			AdditionalTimeLabel.text = ADDITIONAL_TIME.ToString();
			AdditionalTimeValue.text = "+ " + ((ADDITIONAL_TIME_STATE + 1)*5) + "s";
			refreshResources();
			updateResources();
		} else {
			NGUITools.PlaySound(ErrorSound);
			GoatCustomization.showNoCoinsPanel();
		}
	}
	
	/// <summary>
	/// Forwards to GoatCustomization so its display rereads the new balances. The GoatCustomization
	/// field must be assigned for this to work.
	/// </summary>
	private void refreshResources() {
		GoatCustomization.updateResources();
	}
	
	public GoatCustomization GoatCustomization;
	
	public GameObject BuyHat;
	public UILabel HatValue;
	public UILabel HatName;
	
	public HatInfo[] Hats;
	
	public Transform HatPosition;
	/// <summary>
	/// Preview instance of the hat being shown; changeHat destroys and replaces it on every call.
	/// </summary>
	private GameObject Hat;
	
	//hats
	private int HAT_CAP_STATE = -1;
	private int HAT_WINTER_STATE = -1;
	private int HAT_ARMY_STATE = -1;
	private int HAT_COWBOY_STATE = -1;
	private int HAT_RUSSIAN_STATE = -1;
	private int HAT_MAGICIAN_STATE = -1;
	private int HAT_SANTA_STATE = -1;
	private int HAT_RASTA_STATE = -1;
	private int HAT_BUNNY_STATE = -1;
	
	/// <summary>
	/// Index into Hats of the hat being shown, or -1 for none. Start restores it from CURRENT_HAT.
	/// </summary>
	private int currentHat = -1;
	
	private int[] hatPrices = {0, 5, 10, 15, 20, 25, 30, 50, 80, 100};
	
	/// <summary>
	/// Advances to the next hat and rebuilds the preview. Past the last index it wraps to -1 (none)
	/// and hides the buy button. For example, with 3 hats index 2 goes to -1 and the next call goes
	/// to 0. Arriving at -1 from -2 also lands on none.
	/// </summary>
	public void changeHat() {
		Destroy(Hat);
		currentHat++;
		if(currentHat >= Hats.Length || currentHat == -1) {
			currentHat = -1;
			HatName.text = "none";
			NGUITools.SetActive(BuyHat, false);
		}
		if(currentHat >= 0) {
		
			HatName.text = Hats[currentHat].name;
			switch(Hats[currentHat].getState()) {
			case -1:	//dosn't own
				
				NGUITools.SetActive(BuyHat, true);
				HatValue.text = Hats[currentHat].HatPrice_GEMS.ToString();
				
				break;
			case 0:		//owns, not equiped
				
				NGUITools.SetActive(BuyHat, false);
				
				break;
			case 1:		//owns, equiped
				
				NGUITools.SetActive(BuyHat, false);
				
				break;
			}
			
			// The preview is a copy of the hat's object, placed at HatPosition, scaled to a fifth
			// of its size and parented there, so the next Destroy(Hat) removes it.
			Hat = (GameObject)Instantiate(Hats[currentHat].gameObject);
			Hat.transform.position = HatPosition.position;
			Hat.transform.localScale = new Vector3(Hat.transform.localScale.x * 0.2f,Hat.transform.localScale.y * 0.2f, Hat.transform.localScale.z * 0.2f);
			Hat.transform.parent = HatPosition;
		}
		
		
	}
	
	/// <summary>
	/// Buys the hat being shown. It only makes sense while currentHat is 0 or more, which is when
	/// changeHat can show the buy button. A successful purchase also stores that hat as the current
	/// hat.
	/// </summary>
	public void buyHat() {
		if(Hats[currentHat].getState() == -1) {
			// Same as checking currentGems >= price. Unlike the other purchases, a shortfall here
			// does not open the no-coins panel.
			if((currentGems - Hats[currentHat].HatPrice_GEMS) >= 0) {
				NGUITools.PlaySound(CashSound);
				PlayerPrefs.SetInt("GEMS", currentGems-Hats[currentHat].HatPrice_GEMS);
				PlayerPrefs.SetInt("CURRENT_HAT", currentHat);
				Hats[currentHat].setState(1);
				Hats[currentHat].saveState();
				refreshResources();
				updateResources();
				PlayerPrefs.SetString("CURRENT_HAT_NAME", Hats[currentHat].name);
				NGUITools.SetActive(BuyHat, false);
			} else {
				NGUITools.PlaySound(ErrorSound);
			}
		} else {
			NGUITools.PlaySound(ErrorSound);
		}
	}
	
	
	/// <summary>
	/// Saves the shown hat only if it is none or already owned. An unowned preview is discarded by
	/// switching back to the saved hat.
	/// </summary>
	public void saveHat() {
		
		if(currentHat < 0) {
			PlayerPrefs.SetInt("CURRENT_HAT", -1);
			PlayerPrefs.SetString("CURRENT_HAT_NAME", "none");
			
			
		} else if(Hats[currentHat].getState() != -1) {
			PlayerPrefs.SetInt("CURRENT_HAT", currentHat);
			PlayerPrefs.SetString("CURRENT_HAT_NAME", Hats[currentHat].name);
		} else {
			// Stepping back one lets changeHat's increment land on the saved index. A saved 4
			// becomes 3 and is shown as 4; a saved -1 becomes -2 and is shown as none.
			currentHat = PlayerPrefs.GetInt("CURRENT_HAT", -1) - 1;
			if(currentHat + 1 < 0) {
				PlayerPrefs.SetString("CURRENT_HAT_NAME", "none");
			} else {
				PlayerPrefs.SetString("CURRENT_HAT_NAME", Hats[currentHat + 1].name);
			}
			changeHat();
		}
	}
	
}
