/*
 * Exercises the store screen's panel switching, its costume buy and select buttons, cash prices
 * and purchase callbacks, reading results from button states and saved prefs. Shown turns a list
 * of buttons into their active flags, so a whole row is compared at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : Fresh {

	static List<bool> Shown (List<GameObject> buttons) {
		return buttons.ConvertAll (b => b.activeSelf);
	}

	[Fact]
	public void Store_buttons_switch_the_panels () {
		var h = Scenes.Store ();
		var panels = new List<GameObject> { h.Otherpanel, h.PurchaseType, h.CoinPanel, h.CostumePanel };
		// Expected order: Otherpanel, PurchaseType, CoinPanel, CostumePanel.
		void Is (params bool[] shown) => Assert.Equal (shown, Shown (panels));
		h.StoreBtn ();
		Is (false, true, false, false);
		h.OpenCoinPanel ();
		Is (false, false, true, false);
		h.CoinClose ();
		Is (false, true, false, false);
		h.OpenCostumePanel ();
		Is (false, false, false, true);
		h.CostumeClose ();
		Is (false, true, false, false);
		h.BackFromPurchaseType ();
		Is (true, false, false, false);
	}

	[Fact]
	public void Costume_buttons_follow_the_purchases_each_time_the_store_is_shown () {
		PlayerPrefs.SetString ("TrashCostume", "Purchased");
		var h = Scenes.Store ();
		// Index 1 is the Trash costume, index 0 Mizzile and index 2 Banana.
		Assert.Equal (new[] { false, true, false }, Shown (h.SelectButtons));
		Assert.Equal (new[] { true, false, true }, Shown (h.BuyButtons));
		// Turning the object off and on again re-reads the prefs, so Mizzile's buttons switch too.
		h.gameObject.SetActive (false);
		PlayerPrefs.SetString ("MizzileCostume", "Purchased");
		h.gameObject.SetActive (true);
		Assert.Equal (new[] { true, true, false }, Shown (h.SelectButtons));
		Assert.Equal (new[] { false, false, true }, Shown (h.BuyButtons));
	}

	[Fact]
	public void Buying_a_costume_takes_its_price_or_shows_NotEnoughCash () {
		var h = Scenes.Store ();
		PlayerPrefs.SetInt ("TotalCash", 3999);
		// Trash costs 4000, so 3999 is short and nothing is taken. Mizzile at index 0 then takes
		// 2000, leaving 1999, which is short of 2000 on a second try.
		h.BuyCostume (1);
		Assert.True (h.NotEnoughCash.activeSelf);
		Assert.Equal (3999, Cash);
		Assert.False (PlayerPrefs.HasKey ("TrashCostume"));
		h.BuyCostume (0);
		Assert.Equal (1999, Cash);
		Assert.Equal ("Purchased", PlayerPrefs.GetString ("MizzileCostume"));
		h.NotEnoughCash.SetActive (false);
		h.BuyCostume (0);
		Assert.True (h.NotEnoughCash.activeSelf);
		Assert.Equal (1999, Cash);
		PlayerPrefs.SetInt ("TotalCash", 4000);
		// Exactly 4000 is enough, leaving 0, and the rows show both costumes owned.
		h.BuyCostume (1);
		Assert.Equal (0, Cash);
		Assert.Equal ("Purchased", PlayerPrefs.GetString ("TrashCostume"));
		Assert.Equal (new[] { true, true, false }, Shown (h.SelectButtons));
		Assert.Equal (new[] { false, false, true }, Shown (h.BuyButtons));
	}

	[Fact]
	public void Selecting_a_costume_saves_it_and_goes_back_to_the_purchase_types () {
		var h = Scenes.Store ();
		h.StoreBtn ();
		h.OpenCostumePanel ();
		// Selecting also closes the costume panel back to the purchase types.
		h.SelectCostume ("TrashCostume");
		Assert.Equal ("TrashCostume", PlayerPrefs.GetString ("SelectedCostume"));
		Assert.False (h.CostumePanel.activeSelf);
		Assert.True (h.PurchaseType.activeSelf);
	}

	[Fact]
	public void Purchases_add_cash_record_themselves_and_switch_their_buttons () {
		var h = Scenes.Store ();
		h.Coins_5k ();
		h.Coins_10k (new Product ());
		h.Coins_20k ();
		// 5000 + 10000 + 20000 gives 35000.
		Assert.Equal (35000, Cash);
		h.BananaVehicle ();
		Assert.Equal ("Purchased", PlayerPrefs.GetString ("BananaVehicle"));
		Assert.False (h.bnanabuybtn.activeSelf);
		Assert.True (h.bnanaselectbtn.activeSelf);
		h.BananaCostume ();
		Assert.Equal ("Purchased", PlayerPrefs.GetString ("BananaCostume"));
		Assert.Equal (new[] { false, false, true }, Shown (h.SelectButtons));
		Assert.Equal (new[] { true, true, false }, Shown (h.BuyButtons));
		// With RemoveAds saved, a crash in a later level logs no interstitial.
		h.RemoveAds ();
		Level (1).Crashed ();
		Assert.Equal (0, Logged ("Ad: interstitial"));
	}

	[Fact]
	public void Jumbo_pack_records_all_three_purchases_and_adds_50000 () {
		var h = Scenes.Store ();
		// One call saves all three items, adds 50000 and shows the Banana costume's select button.
		h.JumboPack ();
		foreach (var item in new[] { "BananaVehicle", "BananaCostume", "RemoveAds" })
			Assert.Equal ("Purchased", PlayerPrefs.GetString (item));
		Assert.Equal (50000, Cash);
		Assert.True (h.SelectButtons [2].activeSelf);
		Assert.False (h.BuyButtons [2].activeSelf);
	}
}
