using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Applies store purchases to PlayerPrefs and switches the buy and select buttons to match.
/// </summary>
public class InAppHandler : MonoBehaviour {

	public static InAppHandler instance;

	public GameObject PurchaseType , Otherpanel;

	[Space(10)]
	public GameObject CoinPanel;

	[Space(10)]
	public GameObject CostumePanel;
	[Space(10)]
	public List<string> Costumes;
	public List<GameObject> SelectButtons,BuyButtons;

	[Space(10)]
	public GameObject NotEnoughCash;

	/// <summary>
	/// Banana Items
	/// </summary>
	[Space(20)]
	public GameObject bnanabuybtn;
	[Space(20)]
	public GameObject bnanaselectbtn;

	void Awake()
	{
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnEnable()
	{
		// Costumes, SelectButtons and BuyButtons are matched by index. A costume counts as owned
		// only when its key holds "Purchased". This runs on every enable, so purchases made
		// elsewhere show up.
		for (int i = 0; i < Costumes.Count; i++) {
			if (PlayerPrefs.HasKey (Costumes [i]) && PlayerPrefs.GetString (Costumes [i]) == "Purchased") {
				SelectButtons [i].SetActive (true);
				BuyButtons [i].SetActive (false);
			} else {
				SelectButtons [i].SetActive (false);
				BuyButtons [i].SetActive (true);
			}
		}
	}

	/// <summary>
	/// called after 5k amount is purchased
	/// </summary>
	public void Coins_5k()
	{
		// Each call adds 5000 again, e.g. 1200 becomes 6200. It must run once per completed
		// purchase.
		PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") + 5000);
		print ("Coins Purchased");
	}

	/// <summary>
	/// called after 10k amount is purchased
	/// </summary>
	public void Coins_10k(Product product)
	{
		PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") + 10000);
		print ("Purchase is done yayyyyyyyy...");
	}

	/// <summary>
	/// called after 20k amount is purchased
	/// </summary>
	public void Coins_20k()
	{
		PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") + 20000);
	}

	/// <summary>
	/// called after vehicle for banana person is purchased
	/// </summary>
	public void BananaVehicle()
	{
		PlayerPrefs.SetString ("BananaVehicle", "Purchased");
		bnanabuybtn.SetActive (false);
		bnanaselectbtn.SetActive (true);
	}

	/// <summary>
	/// called after costume of banana person is purchased
	/// </summary>
	public void BananaCostume()
	{
		PlayerPrefs.SetString ("BananaCostume", "Purchased");
		// Slot 2 must be the Costumes entry "BananaCostume", so OnEnable shows the same state the
		// next time the panel opens.
		SelectButtons [2].SetActive (true);
		BuyButtons [2].SetActive (false);
	}

	/// <summary>
	/// called after the remove ads is purchased
	/// </summary>
	public void RemoveAds()
	{
		PlayerPrefs.SetString ("RemoveAds", "Purchased");
	}

	/// <summary>
	/// called when whole jumbo pack is purchased
	/// </summary>
	public void JumboPack()
	{
		// Grants everything at once: vehicle, costume, ad removal and 50000 cash.
		PlayerPrefs.SetString ("BananaVehicle", "Purchased");
		PlayerPrefs.SetString ("BananaCostume", "Purchased");
		PlayerPrefs.SetString ("RemoveAds", "Purchased");
		PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") + 50000);

		SelectButtons [2].SetActive (true);
		BuyButtons [2].SetActive (false);
	}

	#region UI SHIT

	/// <summary>
	/// go to the purchase type
	/// </summary>
	public void StoreBtn()
	{
		PurchaseType.SetActive (true);
		Otherpanel.SetActive (false);
	}

	/// <summary>
	/// go back from coin and costume to the purchase type 
	/// </summary>
	public void BackFromPurchaseType()
	{
		PurchaseType.SetActive (false);
		Otherpanel.SetActive (true);
	}

	/// <summary>
	/// close coin panel and open purchase type
	/// </summary>
	public void CoinClose()
	{
		CoinPanel.SetActive (false);
		PurchaseType.SetActive (true);
	}

	/// <summary>
	/// close costume panel and open purchase type
	/// </summary>
	public void CostumeClose()
	{
		CostumePanel.SetActive (false);
		PurchaseType.SetActive (true);
	}

	/// <summary>
	/// open coin panel and close purchase type
	/// </summary>
	public void OpenCoinPanel()
	{
		CoinPanel.SetActive (true);
		PurchaseType.SetActive (false);
	}

	/// <summary>
	/// open costume panel and close purchase type
	/// </summary>
	public void OpenCostumePanel()
	{
		CostumePanel.SetActive (true);
		PurchaseType.SetActive (false);
	}

	/// <summary>
	/// select costume of the player
	/// </summary>
	public void SelectCostume(string value)
	{
		// Saves the value exactly as passed, then returns to the purchase type panel.
		PlayerPrefs.SetString ("SelectedCostume", value);
		print(PlayerPrefs.GetString ("SelectedCostume"));
		CostumeClose ();
	}

	/// <summary>
	/// buy costume with 2000 or 4000 deduction from player pref
	/// </summary>
	public void BuyCostume(int val)
	{
		// When val is 0 the costume costs 2000 and sets "MizzileCostume". Any other val costs 4000
		// and sets "TrashCostume". val also picks the button slot.
		if (val == 0) {
			// Nothing changes unless cash covers the price, e.g. 1800 shows NotEnoughCash.
			if (PlayerPrefs.GetInt ("TotalCash") < 2000) {
				NotEnoughCash.SetActive (true);
			} else {
				// The cost is taken off before the costume is marked owned, e.g. 2500 becomes 500.
				PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") - 2000);
				PlayerPrefs.SetString ("MizzileCostume", "Purchased");
				BuyButtons [val].SetActive (false);
				SelectButtons [val].SetActive (true);
			}
		} else {
			if (PlayerPrefs.GetInt ("TotalCash") < 4000) {
				NotEnoughCash.SetActive (true);
			} else {
				PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") - 4000);
				PlayerPrefs.SetString ("TrashCostume", "Purchased");
				BuyButtons [val].SetActive (false);
				SelectButtons [val].SetActive (true);
			}
		}
	}

	
	#endregion
}
